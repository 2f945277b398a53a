/*
 * A WinForms page for reading, setting and calibrating the low and high DAC coefficients of up to
 * three output channels (A, B, C) on the device behind _device, which it reaches only through
 * string-keyed Get and Command calls. UpdatePanel asks the device which channels exist, which one
 * is selected and what output mode is active, then Radio turns the OutputMode and DAC_Select
 * fields into radio-button check marks. Each write, whether a mode change, a channel change,
 * Apply, calibration or Fix, disables the controls and starts timer1. timer1 polls WriteError and
 * WritePending until the write settles, then re-enables the controls and reads the device again.
 * Calibration sets two calibration modes in turn, takes meter readings through Dialog_EnterValue
 * and computes new coefficients by a linear correction.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using RalsaRo;
using PelbeDex.Properties;

namespace PelbeDex
{
	/// <summary>
	/// A fixed 640x480 page. Part of its state lives on the device and part in OutputMode and
	/// DAC_Select, so any change made here must be followed by UpdatePanel or UpdateData before the
	/// radios are correct.
	/// </summary>
	public class Panel_DCCParams : MiddleClass
	{
		#region Designer Class Code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		private System.Windows.Forms.PictureBox PageLogo;
		private System.Windows.Forms.Label PageLabel1;
		private System.Windows.Forms.Label DACLoLabel;
		private System.Windows.Forms.Label DACHiLabel;
		private System.Windows.Forms.TextBox DACLoText;
		private System.Windows.Forms.TextBox DACHiText;
		private BitmapButton ExitButton;
		private System.Windows.Forms.Label DateTimeLabel;
		private System.Windows.Forms.Label PageLabel2;
		private BitmapBoolButton NormalBoolButton;
		private BitmapBoolButton I4mABoolButton;
		private BitmapBoolButton I8mABoolButton;
		private BitmapBoolButton I12mABoolButton;
		private BitmapBoolButton I16mABoolButton;
		private BitmapBoolButton I20mABoolButton;
		private BitmapButton ApplyButton;
		private System.Windows.Forms.Label NormalLabel;
		private System.Windows.Forms.Label I4mALabel;
		private System.Windows.Forms.Label I8mALabel;
		private System.Windows.Forms.Label I12mALabel;
		private System.Windows.Forms.Label I16mALabel;
		private System.Windows.Forms.Label I20mALabel;
		private BorderWindow DACLoWindow;
		private BorderWindow DACHiWindow;
		private BitmapButton CalibrateButton;
		private BitmapBoolButton DACA_Select;
		private BitmapBoolButton DACB_Select;
		private System.Windows.Forms.Label ALabel;
		private System.Windows.Forms.Label BLabel;
		/// <summary>
		/// Polls after every write; its handler decides when the write is finished and the controls
		/// may be used again.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		private BitmapBoolButton DACC_Select;
		private System.Windows.Forms.Label CLabel;
		/// <summary>
		/// Delays a calibration started with a null sender until pending writes have finished.
		/// </summary>
		private System.Windows.Forms.Timer CalTimer;
		private System.Windows.Forms.Button FixButton;
		/// <summary>
		/// The six current radios share CurrentSelect_Click and the three channel radios share
		/// DACSelect_Click, so those handlers tell buttons apart by comparing sender. Neither timer
		/// sets Interval, so both use the WinForms default of 100 ms and start disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Panel_DCCParams));
			this.PageLabel1 = new System.Windows.Forms.Label();
			this.DACLoLabel = new System.Windows.Forms.Label();
			this.DACHiLabel = new System.Windows.Forms.Label();
			this.DACLoText = new System.Windows.Forms.TextBox();
			this.DACHiText = new System.Windows.Forms.TextBox();
			this.DateTimeLabel = new System.Windows.Forms.Label();
			this.PageLabel2 = new System.Windows.Forms.Label();
			this.NormalLabel = new System.Windows.Forms.Label();
			this.I4mALabel = new System.Windows.Forms.Label();
			this.I8mALabel = new System.Windows.Forms.Label();
			this.I12mALabel = new System.Windows.Forms.Label();
			this.I16mALabel = new System.Windows.Forms.Label();
			this.I20mALabel = new System.Windows.Forms.Label();
			this.DACLoWindow = new BorderWindow();
			this.DACHiWindow = new BorderWindow();
			this.ALabel = new System.Windows.Forms.Label();
			this.BLabel = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.CLabel = new System.Windows.Forms.Label();
			this.DACC_Select = new BitmapBoolButton();
			this.DACB_Select = new BitmapBoolButton();
			this.DACA_Select = new BitmapBoolButton();
			this.CalibrateButton = new BitmapButton();
			this.ApplyButton = new BitmapButton();
			this.I20mABoolButton = new BitmapBoolButton();
			this.I16mABoolButton = new BitmapBoolButton();
			this.I12mABoolButton = new BitmapBoolButton();
			this.I8mABoolButton = new BitmapBoolButton();
			this.I4mABoolButton = new BitmapBoolButton();
			this.NormalBoolButton = new BitmapBoolButton();
			this.ExitButton = new BitmapButton();
			this.PageLogo = new System.Windows.Forms.PictureBox();
			this.CalTimer = new System.Windows.Forms.Timer(this.components);
			this.FixButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// PageLabel1
			// 
			this.PageLabel1.AutoSize = true;
			this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PageLabel1.ForeColor = System.Drawing.Color.White;
			this.PageLabel1.Location = new System.Drawing.Point(110, 10);
			this.PageLabel1.Name = "PageLabel1";
			this.PageLabel1.Size = new System.Drawing.Size(53, 24);
			this.PageLabel1.TabIndex = 18;
			this.PageLabel1.Text = "DAC";
			// 
			// DACLoLabel
			// 
			this.DACLoLabel.AutoSize = true;
			this.DACLoLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DACLoLabel.ForeColor = System.Drawing.Color.White;
			this.DACLoLabel.Location = new System.Drawing.Point(26, 109);
			this.DACLoLabel.Name = "DACLoLabel";
			this.DACLoLabel.Size = new System.Drawing.Size(169, 37);
			this.DACLoLabel.TabIndex = 21;
			this.DACLoLabel.Text = "DAC Low:";
			// 
			// DACHiLabel
			// 
			this.DACHiLabel.AutoSize = true;
			this.DACHiLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DACHiLabel.ForeColor = System.Drawing.Color.White;
			this.DACHiLabel.Location = new System.Drawing.Point(26, 184);
			this.DACHiLabel.Name = "DACHiLabel";
			this.DACHiLabel.Size = new System.Drawing.Size(175, 37);
			this.DACHiLabel.TabIndex = 22;
			this.DACHiLabel.Text = "DAC High:";
			// 
			// DACLoText
			// 
			this.DACLoText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.DACLoText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DACLoText.Location = new System.Drawing.Point(420, 109);
			this.DACLoText.Name = "DACLoText";
			this.DACLoText.Size = new System.Drawing.Size(150, 37);
			this.DACLoText.TabIndex = 0;
			this.DACLoText.Text = "9999";
			this.DACLoText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// DACHiText
			// 
			this.DACHiText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.DACHiText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DACHiText.Location = new System.Drawing.Point(420, 184);
			this.DACHiText.Name = "DACHiText";
			this.DACHiText.Size = new System.Drawing.Size(150, 37);
			this.DACHiText.TabIndex = 1;
			this.DACHiText.Text = "9999";
			this.DACHiText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// DateTimeLabel
			// 
			this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
			this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
			this.DateTimeLabel.Name = "DateTimeLabel";
			this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
			this.DateTimeLabel.TabIndex = 27;
			this.DateTimeLabel.Text = "..";
			this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PageLabel2
			// 
			this.PageLabel2.AutoSize = true;
			this.PageLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PageLabel2.ForeColor = System.Drawing.Color.White;
			this.PageLabel2.Location = new System.Drawing.Point(110, 34);
			this.PageLabel2.Name = "PageLabel2";
			this.PageLabel2.Size = new System.Drawing.Size(86, 24);
			this.PageLabel2.TabIndex = 28;
			this.PageLabel2.Text = "Settings";
			// 
			// NormalLabel
			// 
			this.NormalLabel.AutoSize = true;
			this.NormalLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.NormalLabel.ForeColor = System.Drawing.Color.White;
			this.NormalLabel.Location = new System.Drawing.Point(73, 262);
			this.NormalLabel.Name = "NormalLabel";
			this.NormalLabel.Size = new System.Drawing.Size(127, 37);
			this.NormalLabel.TabIndex = 37;
			this.NormalLabel.Text = "Normal";
			// 
			// I4mALabel
			// 
			this.I4mALabel.AutoSize = true;
			this.I4mALabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.I4mALabel.ForeColor = System.Drawing.Color.White;
			this.I4mALabel.Location = new System.Drawing.Point(73, 302);
			this.I4mALabel.Name = "I4mALabel";
			this.I4mALabel.Size = new System.Drawing.Size(61, 37);
			this.I4mALabel.TabIndex = 38;
			this.I4mALabel.Text = "0%";
			// 
			// I8mALabel
			// 
			this.I8mALabel.AutoSize = true;
			this.I8mALabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.I8mALabel.ForeColor = System.Drawing.Color.White;
			this.I8mALabel.Location = new System.Drawing.Point(73, 342);
			this.I8mALabel.Name = "I8mALabel";
			this.I8mALabel.Size = new System.Drawing.Size(79, 37);
			this.I8mALabel.TabIndex = 39;
			this.I8mALabel.Text = "25%";
			// 
			// I12mALabel
			// 
			this.I12mALabel.AutoSize = true;
			this.I12mALabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.I12mALabel.ForeColor = System.Drawing.Color.White;
			this.I12mALabel.Location = new System.Drawing.Point(366, 262);
			this.I12mALabel.Name = "I12mALabel";
			this.I12mALabel.Size = new System.Drawing.Size(79, 37);
			this.I12mALabel.TabIndex = 40;
			this.I12mALabel.Text = "50%";
			// 
			// I16mALabel
			// 
			this.I16mALabel.AutoSize = true;
			this.I16mALabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.I16mALabel.ForeColor = System.Drawing.Color.White;
			this.I16mALabel.Location = new System.Drawing.Point(366, 302);
			this.I16mALabel.Name = "I16mALabel";
			this.I16mALabel.Size = new System.Drawing.Size(79, 37);
			this.I16mALabel.TabIndex = 41;
			this.I16mALabel.Text = "75%";
			// 
			// I20mALabel
			// 
			this.I20mALabel.AutoSize = true;
			this.I20mALabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.I20mALabel.ForeColor = System.Drawing.Color.White;
			this.I20mALabel.Location = new System.Drawing.Point(366, 342);
			this.I20mALabel.Name = "I20mALabel";
			this.I20mALabel.Size = new System.Drawing.Size(97, 37);
			this.I20mALabel.TabIndex = 42;
			this.I20mALabel.Text = "100%";
			// 
			// DACLoWindow
			// 
			this.DACLoWindow.BackColor = System.Drawing.Color.Transparent;
			this.DACLoWindow.BottomLeft = false;
			this.DACLoWindow.BottomRight = true;
			this.DACLoWindow.ForeColor = System.Drawing.Color.White;
			this.DACLoWindow.Location = new System.Drawing.Point(420, 99);
			this.DACLoWindow.Name = "DACLoWindow";
			this.DACLoWindow.Radius = ((uint)(10));
			this.DACLoWindow.Size = new System.Drawing.Size(156, 50);
			this.DACLoWindow.TabIndex = 43;
			this.DACLoWindow.TopLeft = true;
			this.DACLoWindow.TopRight = false;
			// 
			// DACHiWindow
			// 
			this.DACHiWindow.BackColor = System.Drawing.Color.Transparent;
			this.DACHiWindow.BottomLeft = false;
			this.DACHiWindow.BottomRight = true;
			this.DACHiWindow.ForeColor = System.Drawing.Color.White;
			this.DACHiWindow.Location = new System.Drawing.Point(420, 174);
			this.DACHiWindow.Name = "DACHiWindow";
			this.DACHiWindow.Radius = ((uint)(10));
			this.DACHiWindow.Size = new System.Drawing.Size(156, 50);
			this.DACHiWindow.TabIndex = 44;
			this.DACHiWindow.TopLeft = true;
			this.DACHiWindow.TopRight = false;
			// 
			// ALabel
			// 
			this.ALabel.AutoSize = true;
			this.ALabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ALabel.ForeColor = System.Drawing.Color.White;
			this.ALabel.Location = new System.Drawing.Point(73, 411);
			this.ALabel.Name = "ALabel";
			this.ALabel.Size = new System.Drawing.Size(40, 37);
			this.ALabel.TabIndex = 48;
			this.ALabel.Text = "A";
			// 
			// BLabel
			// 
			this.BLabel.AutoSize = true;
			this.BLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BLabel.ForeColor = System.Drawing.Color.White;
			this.BLabel.Location = new System.Drawing.Point(202, 411);
			this.BLabel.Name = "BLabel";
			this.BLabel.Size = new System.Drawing.Size(39, 37);
			this.BLabel.TabIndex = 49;
			this.BLabel.Text = "B";
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// CLabel
			// 
			this.CLabel.AutoSize = true;
			this.CLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CLabel.ForeColor = System.Drawing.Color.White;
			this.CLabel.Location = new System.Drawing.Point(331, 411);
			this.CLabel.Name = "CLabel";
			this.CLabel.Size = new System.Drawing.Size(40, 37);
			this.CLabel.TabIndex = 51;
			this.CLabel.Text = "C";
			// 
			// DACC_Select
			// 
			this.DACC_Select.Checked = false;
			this.DACC_Select.Image_ButtonFalse = global::PelbeDex.Properties.Resources.b68_radio1;
			this.DACC_Select.Image_ButtonFalseDisabled = ((System.Drawing.Image)(resources.GetObject("DACC_Select.Image_ButtonFalseDisabled")));
			this.DACC_Select.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
			this.DACC_Select.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
			this.DACC_Select.Image_ButtonTrueDisabled = ((System.Drawing.Image)(resources.GetObject("DACC_Select.Image_ButtonTrueDisabled")));
			this.DACC_Select.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
			this.DACC_Select.Location = new System.Drawing.Point(291, 411);
			this.DACC_Select.Name = "DACC_Select";
			this.DACC_Select.Size = new System.Drawing.Size(34, 34);
			this.DACC_Select.TabIndex = 10;
			this.DACC_Select.Click += new System.EventHandler(this.DACSelect_Click);
			// 
			// DACB_Select
			// 
			this.DACB_Select.Checked = false;
			this.DACB_Select.Image_ButtonFalse = global::PelbeDex.Properties.Resources.b68_radio1;
			this.DACB_Select.Image_ButtonFalseDisabled = ((System.Drawing.Image)(resources.GetObject("DACB_Select.Image_ButtonFalseDisabled")));
			this.DACB_Select.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
			this.DACB_Select.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
			this.DACB_Select.Image_ButtonTrueDisabled = ((System.Drawing.Image)(resources.GetObject("DACB_Select.Image_ButtonTrueDisabled")));
			this.DACB_Select.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
			this.DACB_Select.Location = new System.Drawing.Point(162, 411);
			this.DACB_Select.Name = "DACB_Select";
			this.DACB_Select.Size = new System.Drawing.Size(34, 34);
			this.DACB_Select.TabIndex = 9;
			this.DACB_Select.Click += new System.EventHandler(this.DACSelect_Click);
			// 
			// DACA_Select
			// 
			this.DACA_Select.Checked = true;
			this.DACA_Select.Image_ButtonFalse = global::PelbeDex.Properties.Resources.b68_radio1;
			this.DACA_Select.Image_ButtonFalseDisabled = ((System.Drawing.Image)(resources.GetObject("DACA_Select.Image_ButtonFalseDisabled")));
			this.DACA_Select.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
			this.DACA_Select.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
			this.DACA_Select.Image_ButtonTrueDisabled = ((System.Drawing.Image)(resources.GetObject("DACA_Select.Image_ButtonTrueDisabled")));
			this.DACA_Select.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
			this.DACA_Select.Location = new System.Drawing.Point(33, 411);
			this.DACA_Select.Name = "DACA_Select";
			this.DACA_Select.Size = new System.Drawing.Size(34, 34);
			this.DACA_Select.TabIndex = 8;
			this.DACA_Select.Click += new System.EventHandler(this.DACSelect_Click);
			// 
			// CalibrateButton
			// 
			this.CalibrateButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b_processing;
			this.CalibrateButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_processing_p;
			this.CalibrateButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_processing;
			this.CalibrateButton.Location = new System.Drawing.Point(388, 400);
			this.CalibrateButton.Name = "CalibrateButton";
			this.CalibrateButton.Size = new System.Drawing.Size(76, 76);
			this.CalibrateButton.TabIndex = 11;
			this.CalibrateButton.Click += new System.EventHandler(this.CalibrateButton_Click);
			// 
			// ApplyButton
			// 
			this.ApplyButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b_apply_g;
			this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
			this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
			this.ApplyButton.Location = new System.Drawing.Point(470, 400);
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.Size = new System.Drawing.Size(76, 76);
			this.ApplyButton.TabIndex = 12;
			this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
			// 
			// I20mABoolButton
			// 
			this.I20mABoolButton.Checked = false;
			this.I20mABoolButton.Image_ButtonFalse = global::PelbeDex.Properties.Resources.b68_radio1;
			this.I20mABoolButton.Image_ButtonFalseDisabled = ((System.Drawing.Image)(resources.GetObject("I20mABoolButton.Image_ButtonFalseDisabled")));
			this.I20mABoolButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
			this.I20mABoolButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
			this.I20mABoolButton.Image_ButtonTrueDisabled = ((System.Drawing.Image)(resources.GetObject("I20mABoolButton.Image_ButtonTrueDisabled")));
			this.I20mABoolButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
			this.I20mABoolButton.Location = new System.Drawing.Point(326, 342);
			this.I20mABoolButton.Name = "I20mABoolButton";
			this.I20mABoolButton.Size = new System.Drawing.Size(34, 34);
			this.I20mABoolButton.TabIndex = 7;
			this.I20mABoolButton.Click += new System.EventHandler(this.CurrentSelect_Click);
			// 
			// I16mABoolButton
			// 
			this.I16mABoolButton.Checked = false;
			this.I16mABoolButton.Image_ButtonFalse = global::PelbeDex.Properties.Resources.b68_radio1;
			this.I16mABoolButton.Image_ButtonFalseDisabled = ((System.Drawing.Image)(resources.GetObject("I16mABoolButton.Image_ButtonFalseDisabled")));
			this.I16mABoolButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
			this.I16mABoolButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
			this.I16mABoolButton.Image_ButtonTrueDisabled = ((System.Drawing.Image)(resources.GetObject("I16mABoolButton.Image_ButtonTrueDisabled")));
			this.I16mABoolButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
			this.I16mABoolButton.Location = new System.Drawing.Point(326, 302);
			this.I16mABoolButton.Name = "I16mABoolButton";
			this.I16mABoolButton.Size = new System.Drawing.Size(34, 34);
			this.I16mABoolButton.TabIndex = 6;
			this.I16mABoolButton.Click += new System.EventHandler(this.CurrentSelect_Click);
			// 
			// I12mABoolButton
			// 
			this.I12mABoolButton.Checked = false;
			this.I12mABoolButton.Image_ButtonFalse = global::PelbeDex.Properties.Resources.b68_radio1;
			this.I12mABoolButton.Image_ButtonFalseDisabled = ((System.Drawing.Image)(resources.GetObject("I12mABoolButton.Image_ButtonFalseDisabled")));
			this.I12mABoolButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
			this.I12mABoolButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
			this.I12mABoolButton.Image_ButtonTrueDisabled = ((System.Drawing.Image)(resources.GetObject("I12mABoolButton.Image_ButtonTrueDisabled")));
			this.I12mABoolButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
			this.I12mABoolButton.Location = new System.Drawing.Point(326, 262);
			this.I12mABoolButton.Name = "I12mABoolButton";
			this.I12mABoolButton.Size = new System.Drawing.Size(34, 34);
			this.I12mABoolButton.TabIndex = 5;
			this.I12mABoolButton.Click += new System.EventHandler(this.CurrentSelect_Click);
			// 
			// I8mABoolButton
			// 
			this.I8mABoolButton.Checked = false;
			this.I8mABoolButton.Image_ButtonFalse = global::PelbeDex.Properties.Resources.b68_radio1;
			this.I8mABoolButton.Image_ButtonFalseDisabled = ((System.Drawing.Image)(resources.GetObject("I8mABoolButton.Image_ButtonFalseDisabled")));
			this.I8mABoolButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
			this.I8mABoolButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
			this.I8mABoolButton.Image_ButtonTrueDisabled = ((System.Drawing.Image)(resources.GetObject("I8mABoolButton.Image_ButtonTrueDisabled")));
			this.I8mABoolButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
			this.I8mABoolButton.Location = new System.Drawing.Point(33, 342);
			this.I8mABoolButton.Name = "I8mABoolButton";
			this.I8mABoolButton.Size = new System.Drawing.Size(34, 34);
			this.I8mABoolButton.TabIndex = 4;
			this.I8mABoolButton.Click += new System.EventHandler(this.CurrentSelect_Click);
			// 
			// I4mABoolButton
			// 
			this.I4mABoolButton.Checked = false;
			this.I4mABoolButton.Image_ButtonFalse = global::PelbeDex.Properties.Resources.b68_radio1;
			this.I4mABoolButton.Image_ButtonFalseDisabled = ((System.Drawing.Image)(resources.GetObject("I4mABoolButton.Image_ButtonFalseDisabled")));
			this.I4mABoolButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
			this.I4mABoolButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
			this.I4mABoolButton.Image_ButtonTrueDisabled = ((System.Drawing.Image)(resources.GetObject("I4mABoolButton.Image_ButtonTrueDisabled")));
			this.I4mABoolButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
			this.I4mABoolButton.Location = new System.Drawing.Point(33, 302);
			this.I4mABoolButton.Name = "I4mABoolButton";
			this.I4mABoolButton.Size = new System.Drawing.Size(34, 34);
			this.I4mABoolButton.TabIndex = 3;
			this.I4mABoolButton.Click += new System.EventHandler(this.CurrentSelect_Click);
			// 
			// NormalBoolButton
			// 
			this.NormalBoolButton.Checked = true;
			this.NormalBoolButton.Image_ButtonFalse = global::PelbeDex.Properties.Resources.b68_radio1;
			this.NormalBoolButton.Image_ButtonFalseDisabled = ((System.Drawing.Image)(resources.GetObject("NormalBoolButton.Image_ButtonFalseDisabled")));
			this.NormalBoolButton.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.b68_radio1_p;
			this.NormalBoolButton.Image_ButtonTrue = global::PelbeDex.Properties.Resources.b68_radio1_c;
			this.NormalBoolButton.Image_ButtonTrueDisabled = ((System.Drawing.Image)(resources.GetObject("NormalBoolButton.Image_ButtonTrueDisabled")));
			this.NormalBoolButton.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.b68_radio1_cp;
			this.NormalBoolButton.Location = new System.Drawing.Point(33, 262);
			this.NormalBoolButton.Name = "NormalBoolButton";
			this.NormalBoolButton.Size = new System.Drawing.Size(34, 34);
			this.NormalBoolButton.TabIndex = 2;
			this.NormalBoolButton.Click += new System.EventHandler(this.CurrentSelect_Click);
			// 
			// ExitButton
			// 
			this.ExitButton.Image_ButtonDisabled = null;
			this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
			this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
			this.ExitButton.Location = new System.Drawing.Point(552, 400);
			this.ExitButton.Name = "ExitButton";
			this.ExitButton.Size = new System.Drawing.Size(76, 76);
			this.ExitButton.TabIndex = 13;
			this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
			// 
			// PageLogo
			// 
			this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_ma;
			this.PageLogo.Location = new System.Drawing.Point(10, 10);
			this.PageLogo.Name = "PageLogo";
			this.PageLogo.Size = new System.Drawing.Size(76, 76);
			this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.PageLogo.TabIndex = 17;
			this.PageLogo.TabStop = false;
			// 
			// CalTimer
			// 
			this.CalTimer.Tick += new System.EventHandler(this.CalTimer_Tick);
			// 
			// FixButton
			// 
			this.FixButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FixButton.Location = new System.Drawing.Point(469, 251);
			this.FixButton.Name = "FixButton";
			this.FixButton.Size = new System.Drawing.Size(159, 143);
			this.FixButton.TabIndex = 52;
			this.FixButton.Text = "Fix";
			this.FixButton.UseVisualStyleBackColor = true;
			this.FixButton.Click += new System.EventHandler(this.FixButton_Click);
			// 
			// Panel_DCCParams
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.FixButton);
			this.Controls.Add(this.CLabel);
			this.Controls.Add(this.DACC_Select);
			this.Controls.Add(this.BLabel);
			this.Controls.Add(this.ALabel);
			this.Controls.Add(this.DACB_Select);
			this.Controls.Add(this.DACA_Select);
			this.Controls.Add(this.CalibrateButton);
			this.Controls.Add(this.I20mALabel);
			this.Controls.Add(this.I16mALabel);
			this.Controls.Add(this.I12mALabel);
			this.Controls.Add(this.I8mALabel);
			this.Controls.Add(this.I4mALabel);
			this.Controls.Add(this.NormalLabel);
			this.Controls.Add(this.ApplyButton);
			this.Controls.Add(this.I20mABoolButton);
			this.Controls.Add(this.I16mABoolButton);
			this.Controls.Add(this.I12mABoolButton);
			this.Controls.Add(this.I8mABoolButton);
			this.Controls.Add(this.I4mABoolButton);
			this.Controls.Add(this.NormalBoolButton);
			this.Controls.Add(this.PageLabel2);
			this.Controls.Add(this.DateTimeLabel);
			this.Controls.Add(this.ExitButton);
			this.Controls.Add(this.DACHiText);
			this.Controls.Add(this.DACLoText);
			this.Controls.Add(this.DACHiLabel);
			this.Controls.Add(this.DACLoLabel);
			this.Controls.Add(this.PageLabel1);
			this.Controls.Add(this.PageLogo);
			this.Controls.Add(this.DACLoWindow);
			this.Controls.Add(this.DACHiWindow);
			this.Name = "Panel_DCCParams";
			this.Size = new System.Drawing.Size(640, 480);
			((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Constuctor, Destructor, Dispose

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				// The timers were created with this.components, so disposing the container also
				// disposes them.
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion


		public override bool IsType(string id)
		{
			// string.Compare is case-sensitive, so only the exact text "Panel_DCCParams" matches.
			if( string.Compare(id, "Panel_DCCParams")==0 ) {
				return true;
			}

			return false;
		}

		#region Class variables

		protected bool DAC_Fixed;
		protected GenericModbusDevice _device;
		protected ChangePageDelegate _changepage;
		protected Dialog_EnterValue _entervalue;

		/// <summary>
		/// Local copy of the device's "OutputMode"; set to Normal whenever that read fails.
		/// </summary>
		protected PelbemexModbusDevice.mode_t OutputMode;
		/// <summary>
		/// 0, 1 and 2 mean channels A, B and C, the same values sent with SetOutputSelect and read
		/// from OutputSelect; Radio treats any other value as A.
		/// </summary>
		protected int DAC_Select;

		#endregion

		#region Constructor

		public Panel_DCCParams( GenericModbusDevice device, ChangePageDelegate ChangePage)
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			this._device = device;
			_changepage = ChangePage;
			DAC_Select = 0;

			OutputMode = PelbemexModbusDevice.mode_t.Normal;
			// Must come after InitializeComponent, because UpdatePanel and Radio touch the
			// controls it creates.
			this.UpdatePanel();
            // One dialog instance is reused for both readings of every calibration.
            _entervalue = new Dialog_EnterValue();
			DAC_Fixed = false;
		}

		#endregion

		#region Button handlers

		private void ExitButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Returns the output to Normal before leaving; a device that rejects the command
				// with ArgumentException does not stop navigation.
				_device.Command("WriteMode", PelbemexModbusDevice.mode_t.Normal);
			}
			catch(ArgumentException)
			{
			}
			// Control.Invoke runs the page-change delegate on this control's UI thread.
			this.Invoke(_changepage,PageListItem.P_Previous);
		}

		private void CurrentSelect_Click(object sender, System.EventArgs e)
		{
			// Starts from the current mode, so a sender that matches none of the six buttons sends
			// the mode already active.
			PelbemexModbusDevice.mode_t mode_state = OutputMode;

			if(sender == this.NormalBoolButton)
				mode_state = PelbemexModbusDevice.mode_t.Normal;

			else if(sender == this.I4mABoolButton)										// 4 mA
				mode_state = PelbemexModbusDevice.mode_t.Cal_4mA;

			else if(sender == this.I8mABoolButton)										// 8 mA
				mode_state = PelbemexModbusDevice.mode_t.Cal_8mA;

			else if(sender == this.I12mABoolButton)										// 12 mA
				mode_state = PelbemexModbusDevice.mode_t.Cal_12mA;

			else if(sender == this.I16mABoolButton)										// 16 mA
				mode_state = PelbemexModbusDevice.mode_t.Cal_16mA;

			else if(sender == this.I20mABoolButton)										// 20 mA
				mode_state = PelbemexModbusDevice.mode_t.Cal_20mA;

			// The radios are not changed here; they follow the device only after timer1 finishes
			// and calls UpdatePanel. If the command throws ArgumentException, nothing is disabled
			// and no timer starts.
			try {
				_device.Command("WriteMode", mode_state);
				DisableButtons();
				timer1.Enabled = true;
			}
			catch(ArgumentException)
			{}
		}

		/// <summary>
		/// If OutputMode is none of the six handled values, the current radios keep their previous
		/// state. The channel radios always end with exactly one checked.
		/// </summary>
		private void Radio()
		{
			if(OutputMode == PelbemexModbusDevice.mode_t.Normal)
			{
				NormalBoolButton.Checked = true;
				I4mABoolButton.Checked = false;
				I8mABoolButton.Checked = false;
				I12mABoolButton.Checked = false;
				I16mABoolButton.Checked = false;
				I20mABoolButton.Checked = false;
			}

			else if(OutputMode == PelbemexModbusDevice.mode_t.Cal_4mA)				// 4mA
			{
				NormalBoolButton.Checked = false;
				I4mABoolButton.Checked = true;
				I8mABoolButton.Checked = false;
				I12mABoolButton.Checked = false;
				I16mABoolButton.Checked = false;
				I20mABoolButton.Checked = false;
			}

			else if(OutputMode == PelbemexModbusDevice.mode_t.Cal_8mA)				// 8 mA
			{
				NormalBoolButton.Checked = false;
				I4mABoolButton.Checked = false;
				I8mABoolButton.Checked = true;
				I12mABoolButton.Checked = false;
				I16mABoolButton.Checked = false;
				I20mABoolButton.Checked = false;
			}
			else if(OutputMode == PelbemexModbusDevice.mode_t.Cal_12mA)				// 12mA
			{
				NormalBoolButton.Checked = false;
				I4mABoolButton.Checked = false;
				I8mABoolButton.Checked = false;
				I12mABoolButton.Checked = true;
				I16mABoolButton.Checked = false;
				I20mABoolButton.Checked = false;
			}
			else if(OutputMode == PelbemexModbusDevice.mode_t.Cal_16mA)				// 16 mA
			{
				NormalBoolButton.Checked = false;
				I4mABoolButton.Checked = false;
				I8mABoolButton.Checked = false;
				I12mABoolButton.Checked = false;
				I16mABoolButton.Checked = true;
				I20mABoolButton.Checked = false;
			}
			else if(OutputMode == PelbemexModbusDevice.mode_t.Cal_20mA)				// 20 mA
			{
				NormalBoolButton.Checked = false;
				I4mABoolButton.Checked = false;
				I8mABoolButton.Checked = false;
				I12mABoolButton.Checked = false;
				I16mABoolButton.Checked = false;
				I20mABoolButton.Checked = true;
			}

            if (DAC_Select == 1)
            {
                DACA_Select.Checked = false;
                DACB_Select.Checked = true;
                DACC_Select.Checked = false;
            }
            else if (DAC_Select == 2)
            {
                DACA_Select.Checked = false;
                DACB_Select.Checked = false;
                DACC_Select.Checked = true;
            }
            else
            {
                DACA_Select.Checked = true;
                DACB_Select.Checked = false;
                DACC_Select.Checked = false;
            }
		}

		private void ApplyButton_Click(object sender, System.EventArgs e)
		{
			float DAC_Lo, DAC_Hi;
			// Parsing uses the current culture. Only values within 0 to 1 inclusive pass, so "0.5"
			// is accepted and "1.2" shows the error and returns before anything is sent.
			if(!float.TryParse(DACLoText.Text, out DAC_Lo) || DAC_Lo< 0 || DAC_Lo> 1)
			{
				MessageBox.Show("Enter a DAC Lo value between 0.0 and 1.0", "DAC Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if(!float.TryParse(DACHiText.Text, out DAC_Hi) || DAC_Hi< 0 || DAC_Hi> 1)
			{
				MessageBox.Show("Enter a DAC Hi value between 0.0 and 1.0", "DAC Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			try {

				// The checked channel radio decides which of the three write commands receives the
				// pair.
				if(DACA_Select.Checked)
					_device.Command("WriteDCC", DAC_Lo, DAC_Hi);
				else if(DACB_Select.Checked)
					_device.Command("WriteDCC2", DAC_Lo, DAC_Hi);
                else if (DACC_Select.Checked)
                    _device.Command("WriteDCC3", DAC_Lo, DAC_Hi);

				timer1.Enabled = true;
				DisableButtons();
			}
			catch(ArgumentException)
			{}
			catch(NullReferenceException)
			{
				// A NullReferenceException from the device call is reported to the user as a
				// communication failure.
				MessageBox.Show("Sensor not communicating", "DAC Settings" , MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// ExitButton and FixButton are not in this set, so Exit stays usable while a write is
		/// pending.
		/// </summary>
		protected void EnableButtons()
		{
			ApplyButton.Enabled = true;

			NormalBoolButton.Enabled = true;
			I4mABoolButton.Enabled = true;
			I8mABoolButton.Enabled = true;
			I12mABoolButton.Enabled = true;
			I16mABoolButton.Enabled = true;
			I20mABoolButton.Enabled = true;

			DACA_Select.Enabled = true;
			DACB_Select.Enabled = true;
			DACC_Select.Enabled = true;
			CalibrateButton.Enabled = true;
		}

		protected void DisableButtons()
		{
			ApplyButton.Enabled = false;

			NormalBoolButton.Enabled = false;
			I4mABoolButton.Enabled = false;
			I8mABoolButton.Enabled = false;
			I12mABoolButton.Enabled = false;
			I16mABoolButton.Enabled = false;
			I20mABoolButton.Enabled = false;

			DACA_Select.Enabled = false;
			DACB_Select.Enabled = false;
			DACC_Select.Enabled = false;
			CalibrateButton.Enabled = false;
        }

		/// <summary>
		/// Takes previous coefficients and the output range from the selected channel, falling to C
		/// when neither A nor B is checked. It then repeats until both meter readings are accepted,
		/// rejected or cancelled.
		/// </summary>
		protected void Calibrate(object sender, EventArgs e)
		{
			float DAC_Lo_Prev, DAC_Hi_Prev;
			float i_lo, i_hi;
			string units;

			try{
				if(DACA_Select.Checked)
				{
					DAC_Lo_Prev = (float)_device.Get("DACA_Lo");
					DAC_Hi_Prev = (float)_device.Get("DACA_Hi");
					i_lo = (float)_device.Get("OutALo");
					i_hi = (float)_device.Get("OutAHi");
					units = (string)_device.Get("OutAUnits");
				}
				else if(DACB_Select.Checked)
				{
					DAC_Lo_Prev = (float)_device.Get("DACB_Lo");
					DAC_Hi_Prev = (float)_device.Get("DACB_Hi");
					i_lo = (float)_device.Get("OutBLo");
					i_hi = (float)_device.Get("OutBHi");
					units = (string)_device.Get("OutBUnits");
				}
				else
				{
					DAC_Lo_Prev = (float)_device.Get("DACC_Lo");
					DAC_Hi_Prev = (float)_device.Get("DACC_Hi");
                    i_lo = (float)_device.Get("OutCLo");
                    i_hi = (float)_device.Get("OutCHi");
					units = (string)_device.Get("OutCUnits");
				}
			}
			catch(ArgumentException)
			{
				// A missing key for the selected channel means the device cannot be calibrated, so
				// the method returns before changing the mode.
				MessageBox.Show("Connected sensor doesn't support DAC calibration", "PelbeDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Goes around again only when a dialog closes with a result other than OK or Cancel.
			while(true)
			{
				try{
					_device.Command("WriteMode", RalsaRo.PelbemexModbusDevice.mode_t.Cal_4mA);
				}
				catch(ArgumentException)
				{
					MessageBox.Show("Connected sensor doesn't support DAC calibration", "PelbeDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// The low reading is asked for while the device is in Cal_4mA; the third range
				// argument is i_lo here and i_hi for the high reading.
				_entervalue.Setup(PageLogo.Image,"DAC Lo","Calibration","Enter reading from meter:",units,"{0:F4}",i_lo,i_hi,i_lo,_device);

				DialogResult dlgresult = _entervalue.ShowDialog(this);
				if(dlgresult == DialogResult.OK)
				{
					try {
                        // Switches to Cal_20mA before the second dialog, so the meter shows the
                        // high point when it is read.
                        _device.Command("WriteMode", PelbemexModbusDevice.mode_t.Cal_20mA);
					}
					catch(ArgumentException)
					{
					}

					float? lo = _entervalue.GetReturn();

				    _entervalue.Setup(PageLogo.Image, "DAC Hi", "Calibration", "Enter reading from meter:", units, "{0:F3}", i_lo, i_hi, i_hi,_device);
					dlgresult = _entervalue.ShowDialog(this);
					if(dlgresult == DialogResult.OK)
					{
						float? hi = _entervalue.GetReturn();

						// GetReturn can give null. Both readings are needed before any arithmetic,
						// and they must differ, as their difference divides below.
						if(lo == null || hi == null || lo == hi)
						{
							MessageBox.Show("Invalid DAC readings!", "DAC Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
							break;
						}

						float lo_cal, hi_cal;
                        // Each end is moved by its own reading error, scaled by DAC span over
                        // measured span. Example: prev 0.2/1.0, i_lo 0, i_hi 10, readings 0.1 and
                        // 9.9 give span 0.8 and measured span 9.8. lo_cal is 0.2 - 0.1*0.8/9.8 =
                        // 0.19184 and hi_cal is 1.0 + 0.1*0.8/9.8 = 1.00816.
                        lo_cal = DAC_Lo_Prev - (((float)lo - i_lo) * (DAC_Hi_Prev - DAC_Lo_Prev)/((float)hi - (float)lo));
                        hi_cal = DAC_Hi_Prev - (((float)hi - i_hi) * (DAC_Hi_Prev - DAC_Lo_Prev)/((float)hi - (float)lo));

                        // A crossed pair is rejected without writing; the loop ends and the mode
                        // returns to Normal.
                        if (lo_cal > hi_cal)
                        {
                            MessageBox.Show("DCC calibration out of range!", "DCC Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        }

                        DAC_Lo_Prev = lo_cal;
						DAC_Hi_Prev = hi_cal;

						DACLoText.Text = string.Format("{0:F5}",DAC_Lo_Prev);
						DACHiText.Text = string.Format("{0:F5}",DAC_Hi_Prev);

						if(DACA_Select.Checked)
						{
							try {
                                _device.Command("WriteDCC", DAC_Lo_Prev, DAC_Hi_Prev);
								timer1.Enabled = true;

								// sender is null only on the path through CalTimer_Tick, which
								// leaves the page after a successful write.
								if(sender == null)
									this.Invoke(_changepage, PageListItem.P_FinishPrevious);
							}
							catch(ArgumentException)
							{
								MessageBox.Show("DCC calibration was not successful", "PelbeDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
						else if(DACB_Select.Checked)
						{
							try {
                                _device.Command("WriteDCC2", DAC_Lo_Prev, DAC_Hi_Prev);
								timer1.Enabled = true;

								if(sender == null)
									this.Invoke(_changepage, PageListItem.P_FinishPrevious);
							}
							catch(ArgumentException)
							{
								MessageBox.Show("DCC calibration was not successful", "PelbeDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
						else if(DACC_Select.Checked)
						{
							try {
                                _device.Command("WriteDCC3", DAC_Lo_Prev, DAC_Hi_Prev);
								timer1.Enabled = true;

								if(sender == null)
									this.Invoke(_changepage, PageListItem.P_FinishPrevious);
							}
							catch(ArgumentException)
							{
								MessageBox.Show("DCC calibration was not successful", "PelbeDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}

						// Controls stay disabled until timer1 sees the write finish.
						DisableButtons();
						break;
					}
					else if(dlgresult != DialogResult.Cancel)
						continue;
				}
				else if(dlgresult == DialogResult.Cancel)
					break;
			}

			try {
				// Reached after every break, so the device ends in Normal mode after a completed,
				// rejected or cancelled calibration.
				_device.Command("WriteMode", PelbemexModbusDevice.mode_t.Normal);
			}
			catch(ArgumentException)
			{
			}
		}

		/// <summary>
		/// A non-null sender calibrates at once. A null sender starts CalTimer, which waits for
		/// pending writes and then calibrates and leaves the page.
		/// </summary>
		public void CalibrateButton_Click(object sender, System.EventArgs e)
		{
			if(sender != null)
			{
				Calibrate(sender,e);
				return;
			}

			CalTimer.Enabled = true;
		}

		#endregion

		#region Public Methods

		public void SetToDACA()
		{
			// Behaves as a click on the A radio; EventArgs is not used by the handler.
			DACSelect_Click(this.DACA_Select, null);
		}

		public void SetToDACB()
		{
			DACSelect_Click(this.DACB_Select, null);
		}

        public void SetToDACC()
        {
            DACSelect_Click(this.DACC_Select, null);
        }

		private void DACSelect_Click(object sender, System.EventArgs e)
		{
			if(sender == this.DACA_Select)												// Select DAC
			{
				try {
					// Sends the same index that DAC_Select and OutputSelect use.
					_device.Command("SetOutputSelect", (ushort)0);
					DisableButtons();
					timer1.Enabled = true;
				}
				catch
				{
					DAC_Select = 0;
				}
			}
            else if (sender == this.DACB_Select)										// Select DAC B as output
			{
				try {
					_device.Command("SetOutputSelect", (ushort)1);
					DisableButtons();
					timer1.Enabled = true;
				}
				catch
				{
					DAC_Select = 1;
                }
			}
            else if (sender == this.DACC_Select)										// Select DAC C as output
			{
				try {
					_device.Command("SetOutputSelect", (ushort)2);
					DisableButtons();
					timer1.Enabled = true;
				}
				catch
				{
					DAC_Select = 2;
				}
			}
            	
			// Runs at once, while the select write may still be pending; timer1's later
			// UpdatePanel shows the confirmed channel.
			UpdatePanel();	
		}

		#endregion

		#region Server data functions

		public void UpdatePanel()
		{
			try 
			{
				// A channel counts as present when reading its "_Lo" key throws nothing; its radio
				// and label are shown or hidden to match.
				_device.Get("DACC_Lo");
				DACC_Select.Visible = true;
				CLabel.Visible = true;
			}
			catch
			{
				DACC_Select.Visible = false;
				CLabel.Visible = false;
			}

			try 
			{
				_device.Get("DACB_Lo");
				DACB_Select.Visible = true;
				BLabel.Visible = true;
			}
			catch
			{
				DACB_Select.Visible = false;
				BLabel.Visible = false;
			}

			try 
			{
				_device.Get("DACA_Lo");
				DACA_Select.Visible = true;
				ALabel.Visible = true;
			}
			catch
			{
				DACA_Select.Visible = false;
				ALabel.Visible = false;
			}
			
			try {
				// The unboxing cast needs a boxed ushort. Any failure is caught and DAC_Select
				// keeps its last value.
				DAC_Select = (ushort)_device.Get("OutputSelect");
			}
			catch
			{
			}
			// Sets the channel radios first, because the reads below choose their keys from which
			// radio is checked.
			Radio();
			
			try {
				if(DACA_Select.Checked)
				{
					DACLoText.Text = string.Format("{0:F5}",(float)_device.Get("DACA_Lo"));
					DACHiText.Text = string.Format("{0:F5}",(float)_device.Get("DACA_Hi"));
				}
				else if(DACB_Select.Checked)
				{
					DACLoText.Text = string.Format("{0:F5}",(float)_device.Get("DACB_Lo"));
					DACHiText.Text = string.Format("{0:F5}",(float)_device.Get("DACB_Hi"));
				}
				else if(DACC_Select.Checked)
				{
					DACLoText.Text = string.Format("{0:F5}",(float)_device.Get("DACC_Lo"));
					DACHiText.Text = string.Format("{0:F5}",(float)_device.Get("DACC_Hi"));
				}
				OutputMode = (PelbemexModbusDevice.mode_t)_device.Get("OutputMode");
			}
			catch(ArgumentException)
			{
				// ArgumentException (key not supported) and NullReferenceException (no reply) show
				// different placeholders; both reset OutputMode to Normal.
				DACLoText.Text = "?????";
				DACHiText.Text = "?????";
				OutputMode = PelbemexModbusDevice.mode_t.Normal;
			}
			catch(NullReferenceException)
			{
				DACLoText.Text = "-----";
				DACHiText.Text = "-----";
				OutputMode = PelbemexModbusDevice.mode_t.Normal;
			}
			// Again, now that the current radios can follow the OutputMode just read.
			Radio();
		}

		/// <summary>
		/// Refreshes only the clock and the current radios. The text boxes are not touched, so
		/// values being typed are kept.
		/// </summary>
		public override void UpdateData()
		{
			DateTimeLabel.Text = DateTime.Now.ToString();

			try {
				OutputMode = (PelbemexModbusDevice.mode_t)_device.Get("OutputMode");
			}
			catch(ArgumentException)
			{
				OutputMode = PelbemexModbusDevice.mode_t.Normal;
			}
			catch(NullReferenceException)
			{
				OutputMode = PelbemexModbusDevice.mode_t.Normal;
			}
			Radio();
		}

		#endregion

		#region Event Handlers

		private void timer1_Tick(object sender, EventArgs e)
		{
			// The error check comes before the pending check, so a failed write stops polling even
			// if it still reports pending.
			if((bool)_device.Command("WriteError"))
			{
				timer1.Enabled = false;
				MessageBox.Show("Error writing parameters", "DAC Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                EnableButtons();
				UpdatePanel();
				return;
			}

			// Still writing: the timer stays enabled and checks again on the next tick.
			if((bool)_device.Command("WritePending"))
				return;

			timer1.Enabled = false;
			// A calibration record is saved only on this success path, never after a write error.
			CalibrationRecorder.SaveRecord(_device);
            EnableButtons();
			UpdatePanel();
		}

		private void CalTimer_Tick(object sender, EventArgs e)
		{
			if((bool)_device.Command("WriteError"))
			{
				CalTimer.Enabled = false;
				MessageBox.Show("Error writing parameters", "DAC Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
				EnableButtons();
				UpdatePanel();
				return;
			}

			if((bool)_device.Command("WritePending"))
				return;

			CalTimer.Enabled = false;

            EnableButtons();
			UpdatePanel();
			// Runs with a null sender, so a successful write inside Calibrate moves to the
			// finishing page.
			Calibrate(null,null);
		}

		/// <summary>
		/// Adjusts channel A and then channel B by fixed amounts using the same form as the
		/// calibration formula. Both channels (B where the sensor has it) are written whatever radio
		/// is selected, and the text boxes show only the selected channel's result. The button is
		/// disabled afterwards, so it acts once per panel instance.
		/// </summary>
		private void FixButton_Click(object sender, EventArgs e)
		{
			// Channel A is read outside any try block, so a device without these keys ends the
			// handler with an exception.
			float DAC_Lo_Prev = (float)_device.Get("DACA_Lo");
			float DAC_Hi_Prev = (float)_device.Get("DACA_Hi");

			// Example with 0.2/1.0: span 0.8 gives lo_cal = 0.2 - 0.0257*0.8/4.9908 = 0.19588 and
			// hi_cal = 1.0 - 0.0165*0.8/4.9908 = 0.99736.
			float lo_cal = DAC_Lo_Prev - (0.0257f * (DAC_Hi_Prev - DAC_Lo_Prev) / 4.9908f);
			float hi_cal = DAC_Hi_Prev - (0.016499996f * (DAC_Hi_Prev - DAC_Lo_Prev) / 4.9908f);

			if(lo_cal > hi_cal)
			{
				MessageBox.Show("DCC calibration out of range!", "DCC Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				DAC_Lo_Prev = lo_cal;
				DAC_Hi_Prev = hi_cal;

				if(DACA_Select.Checked)
				{
					DACLoText.Text = string.Format("{0:F5}",DAC_Lo_Prev);
					DACHiText.Text = string.Format("{0:F5}",DAC_Hi_Prev);
				}

				try
				{
					_device.Command("WriteDCC", DAC_Lo_Prev, DAC_Hi_Prev);
					timer1.Enabled = true;

					if(sender == null)
						this.Invoke(_changepage, PageListItem.P_FinishPrevious);
				}
				catch (ArgumentException)
				{
					MessageBox.Show("DCC calibration was not successful", "PelbeDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			// Channel B is handled even if channel A was rejected as out of range, where the
			// sensor has it.
			try
			{
				// A missing channel B ends the handler here, but controls and FixButton are still
				// disabled.
				DAC_Lo_Prev = (float)_device.Get("DACB_Lo");
				DAC_Hi_Prev = (float)_device.Get("DACB_Hi");
			}
			catch (ArgumentException)
			{
				DisableButtons();
				FixButton.Enabled = false;
				return;
			}

			// Same form as for channel A, with its own constants; the result is checked against
			// crossing before writing.
			lo_cal = DAC_Lo_Prev - (0.0264f * (DAC_Hi_Prev - DAC_Lo_Prev) / 9.9911f);
			hi_cal = DAC_Hi_Prev - (0.017499924f * (DAC_Hi_Prev - DAC_Lo_Prev) / 9.9911f);

			if(lo_cal > hi_cal)
			{
				MessageBox.Show("DCC calibration out of range!", "DCC Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				DAC_Lo_Prev = lo_cal;
				DAC_Hi_Prev = hi_cal;

				if(DACB_Select.Checked)
				{
					DACLoText.Text = string.Format("{0:F5}",DAC_Lo_Prev);
					DACHiText.Text = string.Format("{0:F5}",DAC_Hi_Prev);
				}

				try
				{
					_device.Command("WriteDCC2", DAC_Lo_Prev, DAC_Hi_Prev);
					timer1.Enabled = true;

					if(sender == null)
						this.Invoke(_changepage, PageListItem.P_FinishPrevious);
				}
				catch (ArgumentException)
				{
					MessageBox.Show("DCC calibration was not successful", "PelbeDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			// Re-enabled later only through EnableButtons, and that method leaves FixButton alone.
			DisableButtons();
			FixButton.Enabled = false;
		}

		#endregion

	}
}
