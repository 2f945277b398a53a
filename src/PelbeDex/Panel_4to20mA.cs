/*
 * Lets the user set the temperatures that map to the 4 mA and 20 mA ends of the output, either by
 * choosing a range reported by the device or by typing a custom low/high pair. The constructor
 * reads the device's ranges and its current T_Low/T_High. It fills the combo with one entry per
 * range plus a final "Custom" entry, so combo index i matches _ranges[i]. If the range query
 * fails, the combo is hidden and fixed limits are shown. Apply validates the text against
 * RangeMin/RangeMax and a span of at least 100 device units, then starts the write. timer1 then
 * polls the device until the write fails or completes.
 */
using System;
using RalsaRo;
using System.Drawing;
using System.Windows.Forms;

namespace PelbeDex
{
	/// <summary>
	/// Page shown inside the host, which switches pages through the ChangePageDelegate passed in.
	/// </summary>
	public class Panel_4to20mA : MiddleClass
	{
		/// <summary>
		/// A reference to the device being configured.
		/// </summary>
		protected GenericModbusDevice _device;

		/// <summary>
		/// Callback for a page change.
		/// </summary>
		protected ChangePageDelegate _changepage;

		/// <summary>
		/// Converts between device values and display values; Format/DeFormat are used for absolute
		/// temperatures and FormatDiff for spans.
		/// </summary>
		protected Units _units;
		/// <summary>
		/// Indexed the same as the combo items; the "Custom" item sits at index _ranges.Length and
		/// has no entry here.
		/// </summary>
		protected PelbemexTemperatureRange[] _ranges;

		public override bool IsType(string id)
		{
			// Case-sensitive comparison, so only the exact string "Panel_4to20mA" matches.
			if (String.Compare(id, "Panel_4to20mA") == 0) return true;
			return false;
		}

		public Panel_4to20mA(GenericModbusDevice device, ChangePageDelegate ChangePage, Units units)
		{
			InitializeComponent();

			_device = device;
			_units = units;
			_changepage = ChangePage;

			TempRangeCombo.Items.Clear();

			UnitsLabel1.Text = _units.UnitString();
			UnitsLabel2.Text = _units.UnitString();

			MinSpanLabel.Text = String.Format("Minimum temperature span: {0:F1}", _units.FormatDiff(100)) + _units.UnitString();

			try
			{
				//fetch the list of transmitter ranges
				_ranges = (PelbemexTemperatureRange[])_device.Command("GetTemperatureRanges", null);

				//we'll look for the current range to pre-select it in the dropdown
				float currentCustomLow = (float)_device.Get("T_Low");
				// Ranges are matched to these values by exact float equality, so a value that
				// differs only by rounding falls through to Custom.
				float currentCustomHigh = (float)_device.Get("T_High");

				//track the lowest and highest limits over all ranges
				float lowestLimit = 1000000000f;
				// The sentinels start at the opposite extremes so the first range replaces both;
				// ranges (0,500) and (-40,1000) give limits -40 and 1000.
				float highestLimit = -1000000000f;

				for (int i = 0; i < _ranges.Length; ++i)
				{
					TempRangeCombo.Items.Add(_ranges[i].RangeName);

					//look for a match
					if (currentCustomLow == _ranges[i].RangeLow && currentCustomHigh == _ranges[i].RangeHigh)
					{
						// If several ranges match, the last one wins. This selection fires
						// SelectedIndexChanged, and because item i is then the last item, the
						// handler treats it as Custom and enables the boxes; the Enabled settings
						// below undo that.
						TempRangeCombo.SelectedIndex = i;
					}

					//find the extremes
					if (_ranges[i].RangeLow < lowestLimit) lowestLimit = _ranges[i].RangeLow;
					if (_ranges[i].RangeHigh > highestLimit) highestLimit = _ranges[i].RangeHigh;
				}

				//set the value of the custom ranges to what is programmed in the device
				TempLoText.Text = String.Format("{0:F1}", _units.Format((float)_device.Get("T_Low")));
				// The boxes show the device's programmed values even when a predefined range
				// matched.
				TempHiText.Text = String.Format("{0:F1}", _units.Format((float)_device.Get("T_High")));

				//add the custom range to the end of the list
				TempRangeCombo.Items.Add("Custom");

				//if we didn't find a matching range to preselect, select the custom range.
				if (TempRangeCombo.SelectedIndex < 0)
				{
					// "Custom" is the last item, so Items.Count - 1 equals _ranges.Length.
					TempRangeCombo.SelectedIndex = TempRangeCombo.Items.Count - 1;
					TempLoText.Enabled = true;
					TempHiText.Enabled = true;
				}
				else
				{
					TempLoText.Enabled = false;
					TempHiText.Enabled = false;
				}

				MinLimitLabel.Text = String.Format("Minimum temperature limit: {0:F1}", _units.Format(lowestLimit)) + _units.UnitString();
				MaxLimitLabel.Text = String.Format("Maximum temperature limit: {0:F1}", _units.Format(highestLimit)) + _units.UnitString();
			}
			catch (ArgumentException)//no ranges found, go to legacy behaviour
			{
				TempRangeCombo.Visible = false;
				TempRangeLabel.Visible = false;

				// Without device ranges, fixed limits of -40 and 2000 device units are displayed
				// instead.
				MinLimitLabel.Text = String.Format("Minimum temperature limit: {0:F1}", _units.Format(-40.0f)) + _units.UnitString();
				MaxLimitLabel.Text = String.Format("Maximum temperature limit: {0:F1}", _units.Format(2000.0f)) + _units.UnitString();
			}
			catch (NullReferenceException)
			{
				TempRangeCombo.Visible = false;
				TempRangeLabel.Visible = false;

				MinLimitLabel.Text = String.Format("Minimum temperature limit: {0:F1}", _units.Format(-40.0f)) + _units.UnitString();
				MaxLimitLabel.Text = String.Format("Maximum temperature limit: {0:F1}", _units.Format(2000.0f)) + _units.UnitString();
			}

			TempLoWindow.Location = new System.Drawing.Point(420, 190);
			TempLoText.Location = new System.Drawing.Point(420, 200);
			UnitsLabel1.Location = new System.Drawing.Point(587, 200);
			TempLoLabel.Location = new System.Drawing.Point(26, 200);

			TempHiWindow.Location = new System.Drawing.Point(420, 280);
			TempHiText.Location = new System.Drawing.Point(420, 290);
			UnitsLabel2.Location = new System.Drawing.Point(587, 290);
			TempHiLabel.Location = new System.Drawing.Point(26, 290);

			//show the temperature range dropdown, unless the legacy behaviour above left it empty
			TempRangeLabel.Location = new System.Drawing.Point(30, 110);
			TempRangeCombo.Location = new System.Drawing.Point(420, 107);
			TempRangeLabel.Visible = TempRangeCombo.Items.Count > 0;
			// This overrides the catch blocks: the combo shows whenever any item was added, and
			// stays hidden when none was.
			TempRangeCombo.Visible = TempRangeCombo.Items.Count > 0;
		}

		public override void UpdateData()
		{
			// Refreshes only the clock; device values are not re-read here.
			DateTimeLabel.Text = DateTime.Now.ToString();
		}

		private void ExitButton_Click(object sender, EventArgs e)
		{
			// Invoke runs the host's page-change delegate on this control's UI thread.
			this.Invoke(_changepage, new object[] { PageListItem.P_Previous });
		}

		private void ApplyButton_Click(object sender, EventArgs e)
		{
			float newLowRange;
			float newHighRange;

			// Enter reaches here too: while Apply is disabled a write is pending.
			if (!ApplyButton.Enabled)
				return;

			try
			{
				// DeFormat turns the typed display value back into device units before checking
				// it. The text is parsed with the current culture's number format.
				newLowRange = _units.DeFormat(Convert.ToSingle(TempLoText.Text));
			}
			catch (FormatException)
			{
				MessageBox.Show("'" + TempLoText.Text + "' is not a valid input", "4 to 20mA Output", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			try
			{
				newHighRange = _units.DeFormat(Convert.ToSingle(TempHiText.Text));
			}
			catch (FormatException)
			{
				MessageBox.Show("'" + TempHiText.Text + "' is not a valid input", "4 to 20mA Output", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			//verify range of entered value
			float RangeMin = (float)_device.Get("RangeMin");
			float RangeMax = (float)_device.Get("RangeMax");
			// With RangeMin -40 and RangeMax 1000, low must lie in [-40, 900] and high in [60,
			// 1000], with high at least low + 100; 200/250 fails on span.
			if (newLowRange > RangeMax - 100.0 || newLowRange < RangeMin
			|| newHighRange > RangeMax || newHighRange < RangeMin + 100.0
			|| newHighRange < (newLowRange + 100.0))
			{
				MessageBox.Show(String.Format("Enter values between {0:F1}{2} and {1:F1}{2}\nMinimum span = {3:F1}{2}",
					_units.Format(RangeMin), _units.Format(RangeMax), _units.UnitString(), _units.FormatDiff(100)), "4 to 20mA Output", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// This only starts the write; timer1_Tick polls for its outcome.
			_device.Command("WriteTemperatureRange", new object[] { newLowRange, newHighRange });

			timer1.Enabled = true;
			// Apply stays disabled for the whole pending write, which also blocks a second write
			// from the Enter key.
			ApplyButton.Enabled = false;
		}

		private void TempRangeCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			//this is custom, enable the boxes
			if (TempRangeCombo.SelectedIndex == TempRangeCombo.Items.Count - 1)
			{
				TempLoText.Enabled = true;
				TempHiText.Enabled = true;
			}
			else // this is a predefined range, copy the values to the edit boxes, in case 
				 // the custom point is selected, its values are retained
			{
				TempLoText.Enabled = false;
				TempHiText.Enabled = false;
				// Selecting a predefined range overwrites the box text, so any custom numbers
				// typed earlier are replaced.
				TempLoText.Text = String.Format("{0:F1}", _units.Format(_ranges[TempRangeCombo.SelectedIndex].RangeLow));
				TempHiText.Text = String.Format("{0:F1}", _units.Format(_ranges[TempRangeCombo.SelectedIndex].RangeHigh));
			}
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			// The error check comes first, so a failed write re-enables Apply instead of leaving
			// the page.
			if ((bool)_device.Command("WriteError", new object[0]))
			{
				timer1.Enabled = false;
				ApplyButton.Enabled = true;
				MessageBox.Show("Error writing parameters", "4-20mA Output", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else if (!(bool)_device.Command("WritePending", new object[0]))
			{
				timer1.Enabled = false;
				// On success Apply is left disabled, because the page is being replaced.
				this.Invoke(_changepage, new object[] { PageListItem.P_FinishPrevious });
			}
		}

		private void Panel_4to20mA_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				// Enter and Escape act like the Apply and Exit buttons; both handlers ignore their
				// EventArgs, so null is passed.
				ApplyButton_Click(sender, null);
			}
			else if (e.KeyChar == (char)Keys.Escape)
			{
				ExitButton_Click(sender, null);
			}
		}

		/// <summary>
		/// Only the high-temperature box has this handler wired; the low box relies on the panel
		/// handler.
		/// </summary>
		private void TempHiText_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				ApplyButton_Click(sender, null);
			}
			else if (e.KeyChar == (char)Keys.Escape)
			{
				ExitButton_Click(sender, null);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				// components owns timer1, so disposing it also stops and releases the timer.
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout for a 640x480 page. The texts "9999", "°C" and the limit labels are
		/// placeholders that the constructor overwrites. timer1 keeps its default interval and
		/// starts disabled until Apply enables it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.DateTimeLabel = new System.Windows.Forms.Label();
			this.PageLabel1 = new System.Windows.Forms.Label();
			this.TempLoLabel = new System.Windows.Forms.Label();
			this.TempHiLabel = new System.Windows.Forms.Label();
			this.TempLoText = new System.Windows.Forms.TextBox();
			this.TempHiText = new System.Windows.Forms.TextBox();
			this.UnitsLabel1 = new System.Windows.Forms.Label();
			this.UnitsLabel2 = new System.Windows.Forms.Label();
			this.MinSpanLabel = new System.Windows.Forms.Label();
			this.MaxLimitLabel = new System.Windows.Forms.Label();
			this.MinLimitLabel = new System.Windows.Forms.Label();
			this.PageLogo = new System.Windows.Forms.PictureBox();
			this.ApplyButton = new BitmapButton();
			this.ExitButton = new BitmapButton();
			this.TempLoWindow = new BorderWindow();
			this.TempHiWindow = new BorderWindow();
			this.TempRangeCombo = new System.Windows.Forms.ComboBox();
			this.TempRangeLabel = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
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
			this.DateTimeLabel.TabIndex = 15;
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
			this.PageLabel1.Size = new System.Drawing.Size(171, 24);
			this.PageLabel1.TabIndex = 17;
			this.PageLabel1.Text = "4 to 20mA Output";
			// 
			// TempLoLabel
			// 
			this.TempLoLabel.AutoSize = true;
			this.TempLoLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TempLoLabel.ForeColor = System.Drawing.Color.White;
			this.TempLoLabel.Location = new System.Drawing.Point(26, 200);
			this.TempLoLabel.Name = "TempLoLabel";
			this.TempLoLabel.Size = new System.Drawing.Size(338, 37);
			this.TempLoLabel.TabIndex = 20;
			this.TempLoLabel.Text = "Temperature @ 4mA:";
			// 
			// TempHiLabel
			// 
			this.TempHiLabel.AutoSize = true;
			this.TempHiLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TempHiLabel.ForeColor = System.Drawing.Color.White;
			this.TempHiLabel.Location = new System.Drawing.Point(26, 290);
			this.TempHiLabel.Name = "TempHiLabel";
			this.TempHiLabel.Size = new System.Drawing.Size(356, 37);
			this.TempHiLabel.TabIndex = 21;
			this.TempHiLabel.Text = "Temperature @ 20mA:";
			// 
			// TempLoText
			// 
			this.TempLoText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.TempLoText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TempLoText.Location = new System.Drawing.Point(420, 200);
			this.TempLoText.Name = "TempLoText";
			this.TempLoText.Size = new System.Drawing.Size(150, 37);
			this.TempLoText.TabIndex = 1;
			this.TempLoText.Text = "9999";
			this.TempLoText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TempHiText
			// 
			this.TempHiText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.TempHiText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TempHiText.Location = new System.Drawing.Point(420, 290);
			this.TempHiText.Name = "TempHiText";
			this.TempHiText.Size = new System.Drawing.Size(150, 37);
			this.TempHiText.TabIndex = 2;
			this.TempHiText.Text = "9999";
			this.TempHiText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TempHiText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TempHiText_KeyPress);
			// 
			// UnitsLabel1
			// 
			this.UnitsLabel1.AutoSize = true;
			this.UnitsLabel1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.UnitsLabel1.ForeColor = System.Drawing.Color.White;
			this.UnitsLabel1.Location = new System.Drawing.Point(587, 200);
			this.UnitsLabel1.Name = "UnitsLabel1";
			this.UnitsLabel1.Size = new System.Drawing.Size(53, 37);
			this.UnitsLabel1.TabIndex = 24;
			this.UnitsLabel1.Text = "°C";
			// 
			// UnitsLabel2
			// 
			this.UnitsLabel2.AutoSize = true;
			this.UnitsLabel2.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.UnitsLabel2.ForeColor = System.Drawing.Color.White;
			this.UnitsLabel2.Location = new System.Drawing.Point(587, 290);
			this.UnitsLabel2.Name = "UnitsLabel2";
			this.UnitsLabel2.Size = new System.Drawing.Size(53, 37);
			this.UnitsLabel2.TabIndex = 25;
			this.UnitsLabel2.Text = "°C";
			// 
			// MinSpanLabel
			// 
			this.MinSpanLabel.AutoSize = true;
			this.MinSpanLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MinSpanLabel.ForeColor = System.Drawing.Color.White;
			this.MinSpanLabel.Location = new System.Drawing.Point(6, 446);
			this.MinSpanLabel.Name = "MinSpanLabel";
			this.MinSpanLabel.Size = new System.Drawing.Size(349, 24);
			this.MinSpanLabel.TabIndex = 26;
			this.MinSpanLabel.Text = "Minimum temperature span: 100.0°C";
			// 
			// MaxLimitLabel
			// 
			this.MaxLimitLabel.AutoSize = true;
			this.MaxLimitLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MaxLimitLabel.ForeColor = System.Drawing.Color.White;
			this.MaxLimitLabel.Location = new System.Drawing.Point(6, 416);
			this.MaxLimitLabel.Name = "MaxLimitLabel";
			this.MaxLimitLabel.Size = new System.Drawing.Size(358, 24);
			this.MaxLimitLabel.TabIndex = 27;
			this.MaxLimitLabel.Text = "Maximum temperature limit: 1000.0°C";
			// 
			// MinLimitLabel
			// 
			this.MinLimitLabel.AutoSize = true;
			this.MinLimitLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MinLimitLabel.ForeColor = System.Drawing.Color.White;
			this.MinLimitLabel.Location = new System.Drawing.Point(6, 386);
			this.MinLimitLabel.Name = "MinLimitLabel";
			this.MinLimitLabel.Size = new System.Drawing.Size(335, 24);
			this.MinLimitLabel.TabIndex = 28;
			this.MinLimitLabel.Text = "Minimum temperature limit: -20.0°C";
			// 
			// PageLogo
			// 
			this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_ma;
			this.PageLogo.Location = new System.Drawing.Point(10, 10);
			this.PageLogo.Name = "PageLogo";
			this.PageLogo.Size = new System.Drawing.Size(76, 76);
			this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.PageLogo.TabIndex = 16;
			this.PageLogo.TabStop = false;
			// 
			// ApplyButton
			// 
			this.ApplyButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b_apply_g;
			this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
			this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
			this.ApplyButton.Location = new System.Drawing.Point(552, 400);
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.Size = new System.Drawing.Size(76, 76);
			this.ApplyButton.TabIndex = 4;
			this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
			// 
			// ExitButton
			// 
			this.ExitButton.Image_ButtonDisabled = null;
			this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
			this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
			this.ExitButton.Location = new System.Drawing.Point(462, 400);
			this.ExitButton.Name = "ExitButton";
			this.ExitButton.Size = new System.Drawing.Size(76, 76);
			this.ExitButton.TabIndex = 3;
			this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
			// 
			// TempLoWindow
			// 
			this.TempLoWindow.BackColor = System.Drawing.Color.Transparent;
			this.TempLoWindow.BottomLeft = false;
			this.TempLoWindow.BottomRight = true;
			this.TempLoWindow.ForeColor = System.Drawing.Color.White;
			this.TempLoWindow.Location = new System.Drawing.Point(420, 190);
			this.TempLoWindow.Name = "TempLoWindow";
			this.TempLoWindow.Radius = ((uint)(10u));
			this.TempLoWindow.Size = new System.Drawing.Size(156, 50);
			this.TempLoWindow.TabIndex = 39;
			this.TempLoWindow.TopLeft = true;
			this.TempLoWindow.TopRight = false;
			// 
			// TempHiWindow
			// 
			this.TempHiWindow.BackColor = System.Drawing.Color.Transparent;
			this.TempHiWindow.BottomLeft = false;
			this.TempHiWindow.BottomRight = true;
			this.TempHiWindow.ForeColor = System.Drawing.Color.White;
			this.TempHiWindow.Location = new System.Drawing.Point(420, 280);
			this.TempHiWindow.Name = "TempHiWindow";
			this.TempHiWindow.Radius = ((uint)(10u));
			this.TempHiWindow.Size = new System.Drawing.Size(156, 50);
			this.TempHiWindow.TabIndex = 40;
			this.TempHiWindow.TopLeft = true;
			this.TempHiWindow.TopRight = false;
			// 
			// TempRangeCombo
			// 
			this.TempRangeCombo.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TempRangeCombo.FormattingEnabled = true;
			this.TempRangeCombo.Location = new System.Drawing.Point(420, 107);
			this.TempRangeCombo.Name = "TempRangeCombo";
			this.TempRangeCombo.Size = new System.Drawing.Size(156, 45);
			this.TempRangeCombo.TabIndex = 0;
			this.TempRangeCombo.SelectedIndexChanged += new System.EventHandler(this.TempRangeCombo_SelectedIndexChanged);
			// 
			// TempRangeLabel
			// 
			this.TempRangeLabel.AutoSize = true;
			this.TempRangeLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TempRangeLabel.ForeColor = System.Drawing.Color.White;
			this.TempRangeLabel.Location = new System.Drawing.Point(30, 110);
			this.TempRangeLabel.Name = "TempRangeLabel";
			this.TempRangeLabel.Size = new System.Drawing.Size(325, 37);
			this.TempRangeLabel.TabIndex = 42;
			this.TempRangeLabel.Text = "Temperature Range:";
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// Panel_4to20mA
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.TempRangeLabel);
			this.Controls.Add(this.TempRangeCombo);
			this.Controls.Add(this.ApplyButton);
			this.Controls.Add(this.ExitButton);
			this.Controls.Add(this.MinLimitLabel);
			this.Controls.Add(this.MaxLimitLabel);
			this.Controls.Add(this.MinSpanLabel);
			this.Controls.Add(this.UnitsLabel2);
			this.Controls.Add(this.UnitsLabel1);
			this.Controls.Add(this.TempHiText);
			this.Controls.Add(this.TempLoText);
			this.Controls.Add(this.TempHiLabel);
			this.Controls.Add(this.TempLoLabel);
			this.Controls.Add(this.PageLabel1);
			this.Controls.Add(this.PageLogo);
			this.Controls.Add(this.DateTimeLabel);
			this.Controls.Add(this.TempLoWindow);
			this.Controls.Add(this.TempHiWindow);
			this.Name = "Panel_4to20mA";
			this.Size = new System.Drawing.Size(640, 480);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Panel_4to20mA_KeyPress);
			((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label DateTimeLabel;
		private System.Windows.Forms.PictureBox PageLogo;
		private System.Windows.Forms.Label PageLabel1;
		private System.Windows.Forms.Label TempLoLabel;
		private System.Windows.Forms.Label TempHiLabel;
		private System.Windows.Forms.TextBox TempLoText;
		private System.Windows.Forms.TextBox TempHiText;
		private System.Windows.Forms.Label UnitsLabel1;
		private System.Windows.Forms.Label UnitsLabel2;
		private System.Windows.Forms.Label MinSpanLabel;
		private System.Windows.Forms.Label MaxLimitLabel;
		private System.Windows.Forms.Label MinLimitLabel;
		private BitmapButton ApplyButton;
		private BitmapButton ExitButton;
		private BorderWindow TempLoWindow;
		private BorderWindow TempHiWindow;
		/// <summary>
		/// Items are the range names followed by "Custom".
		/// </summary>
		private System.Windows.Forms.ComboBox TempRangeCombo;
		private System.Windows.Forms.Label TempRangeLabel;
		private System.Windows.Forms.Timer timer1;
	}
}
