using System;
using System.Windows.Forms;

namespace PelbeDex
{
    public class Panel_SerialNo_FOV : MiddleClass
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public override bool IsType(string id)
        {
            if (string.Compare(id, "Panel_SerialNo_FOV") == 0)
                return (true);
            return (false);
        }

        protected RalsaRo.GenericModbusDevice _device;
        protected ChangePageDelegate _changepage;
        protected RalsaRo.PelbemexSensorTypeName[] sensortypes;
        protected RalsaRo.PelbemexFixedTemperatureRange[] sensorranges;
        protected RalsaRo.PelbemexFieldOfView[] sensorFOVs;
        protected RalsaRo.PelbemexFibreLength[] sensorfibrelengths;

        /* 
         * Constructor
         */
        public Panel_SerialNo_FOV(RalsaRo.GenericModbusDevice device, ChangePageDelegate ChangePage)
        {
            InitializeComponent();

            _device = device;
            _changepage = ChangePage;

            // get parameters
            FOVCombo.Items.Clear();
            try 
	        { 
                sensortypes = (RalsaRo.PelbemexSensorTypeName[])_device.Command("GetSensorTypes", null);
                foreach (RalsaRo.PelbemexSensorTypeName sstn in sensortypes)
                {
                    SensorTypeCombo.Items.Add(sstn.SensorTypeName);
                }
	        } 
	        catch (System.ArgumentException)
	        {
                SensorTypeCombo.Visible = false;
                SensorTypeLabel.Visible = false;
            }
            try
            {
                int sensortype = (ushort)_device.Get("SenType");
                SensorTypeCombo.SelectedIndex = -1;
                for (int i = 0; i < sensortypes.Length; i++)
                {
                    if (sensortypes[i].SensorTypeNumber == sensortype)
                    {
                        SensorTypeCombo.SelectedIndex = i;
                        break;
                    }
                }
            }
            catch 
            {
                SensorTypeCombo.SelectedIndex = -1;
            }
            try 
	        { 
                 sensorfibrelengths = (RalsaRo.PelbemexFibreLength[])_device.Command("GetFibreLengths", null);
                 FibreLengthCombo.Items.Clear();
                 foreach (RalsaRo.PelbemexFibreLength sflsn in sensorfibrelengths)
                 {
                     FibreLengthCombo.Items.Add(sflsn.FibreLengthName);
                 }
                 if ((ushort)_device.Get("FibreLength") < FibreLengthCombo.Items.Count)
                 {
                     FibreLengthCombo.SelectedIndex = (ushort)_device.Get("FibreLength");
                 }
                 else
                 {
                     FibreLengthCombo.SelectedIndex = 0;
                 }
                 FibreLengthCombo.Visible = true;
                 FibreLengthLabel.Visible = true;
	        } 
	        catch (System.Exception)
	        {
                 FibreLengthCombo.Visible = false;
                 FibreLengthLabel.Visible = false;
            }
            UpdateRanges();
            try
            {
                SerialNoText.Text = string.Format("{0:D6}", (uint)_device.Get("SerialNo"));
            }
            catch { }
            try
            {
                RevisionLabel.Text = string.Format("Firware Revision: {0:D}", (ushort)_device.Get("Revision"));
                RevisionLabel.Visible = true;
            }
            catch (System.NullReferenceException)
            {
                RevisionLabel.Text = "Firware Revision: ????";
            }
            catch (System.InvalidCastException)
            {
                try
                {
                    RevisionLabel.Text = string.Format("Firware Revision: {0:F2}", (float)_device.Get("Revision"));
                    RevisionLabel.Visible = true;
                }
                catch
                {
                    RevisionLabel.Visible = false;
                }
            }
            catch (System.ArgumentException)
            {
                RevisionLabel.Visible = false;
            }
            try
            {
                PCBSerialNoLabel.Text = string.Format("PCB Serial No.: {0:D}", (uint)_device.Get("PCB_SerialNo"));
                PCBSerialNoLabel.Visible = true;
            }
            catch 
            {
                PCBSerialNoLabel.Visible = false;
            }
            SerialNoText.Focus();
        }

        // UpdateRanges
        protected void UpdateRanges()
        {
            try
            {
                sensorranges = (RalsaRo.PelbemexFixedTemperatureRange[])_device.Command("GetFixedTemperatureRanges", new object[] { sensortypes[SensorTypeCombo.SelectedIndex].SensorTypeNumber });

                RangeCombo.Items.Clear();
                foreach (RalsaRo.PelbemexFixedTemperatureRange sfrange in sensorranges)
                {
                    RangeCombo.Items.Add(sfrange.RangeName);
                }
                if ((ushort)_device.Get("SensorRange") < RangeCombo.Items.Count)
                {
                    RangeCombo.SelectedIndex = (ushort)_device.Get("SensorRange");
                }
                else
                {
                    RangeCombo.SelectedIndex = 0;
                }
                RangeLabel.Visible = true;
                RangeCombo.Visible = true;
            }
            catch (System.Exception)
            {
                RangeCombo.Items.Clear();
                RangeCombo.Visible = false;
                RangeLabel.Visible = false;
            }
            UpdateFOVs();
        }

        // Update list of FOVs
        protected void UpdateFOVs()
        {
            try
            {
                sensorFOVs = (RalsaRo.PelbemexFieldOfView[])_device.Command("GetFOVs", new object[] { sensortypes[SensorTypeCombo.SelectedIndex].SensorTypeNumber, RangeCombo.SelectedIndex });
                FOVCombo.Items.Clear();
                foreach (RalsaRo.PelbemexFieldOfView sff in sensorFOVs)
                {
                    FOVCombo.Items.Add(sff.FOVName);
                }
                if ((ushort)_device.Get("SenFOV") < FOVCombo.Items.Count)
                {
                    FOVCombo.SelectedIndex = (ushort)_device.Get("SenFOV");
                }
                else
                {
                    FOVCombo.SelectedIndex = 0;
                }
                FOVCombo.Visible = true;
                SensorFOVLabel.Visible = true;
            }
            catch
            {
                FOVCombo.Items.Clear();
                FOVCombo.Visible = false;
                SensorFOVLabel.Visible = false;
            }
        }

        //
        // function to update data (on pages that need to be updated automatically). 
        //
        public override void UpdateData()
        {
            DateTimeLabel.Text = DateTime.Now.ToString();
        }

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Code_pagebutton

        private void ExitButton_Click(object sender, EventArgs e)
        {
            this.Invoke(_changepage, new object[] { PageListItem.P_Previous });
        }
        #endregion

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            uint serialNo;
            WriteIndex = 0;

            if (SensorTypeCombo.Visible && (SensorTypeCombo.SelectedIndex == -1))
            {
                MessageBox.Show("Select a sensor type", "Serial No. and FOV", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else if (FOVCombo.Visible && (FOVCombo.SelectedIndex == -1))
            {
                MessageBox.Show("Select a field of view", "Serial No. and FOV", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else if (RangeCombo.Visible && (RangeCombo.SelectedIndex == -1))
            {
                MessageBox.Show("Select a sensor range", "Serial No. and FOV", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else if (FibreLengthCombo.Visible && (FibreLengthCombo.SelectedIndex == -1))
            {
                MessageBox.Show("Select a fibre length", "Serial No. and FOV", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else if (!uint.TryParse(SerialNoText.Text, out serialNo))
            {
                MessageBox.Show("'" + SerialNoText.Text + "' is not a valid serial number", "Serial No. and FOV", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                WriteToSensor();
            }
        }

        private void WriteToSensor()
        {
            if (WriteIndex == 0)
            {
                WriteIndex++;
                // A sensor that lists no types keeps the type, and so the FOV, that it reports.
                byte sensortype = SensorTypeCombo.Visible ? (byte)sensortypes[SensorTypeCombo.SelectedIndex].SensorTypeNumber : (byte)(ushort)_device.Get("SenType");
                byte fov = FOVCombo.Visible ? (byte)FOVCombo.SelectedIndex : (byte)(ushort)_device.Get("SenFOV");
                _device.Command("WriteSerialNo_FOV", new object[] { sensortype, fov, Convert.ToUInt32(SerialNoText.Text) });
            }
            else if (WriteIndex == 1)
            {
                WriteIndex++;
                if (RangeCombo.Visible)
                {
                    _device.Command("WriteFixedRange", new object[] { (ushort)RangeCombo.SelectedIndex });
                }
            }
            else if (WriteIndex == 2)
            {
                WriteIndex++;
                if (RangeCombo.Visible)
                {
                    _device.Command("WriteTemperatureRange", new object[] { sensorranges[RangeCombo.SelectedIndex].RangeLow, sensorranges[RangeCombo.SelectedIndex].RangeHigh });
                }
            }
            else if (WriteIndex == 3)
            {
                WriteIndex++;
                if (RangeCombo.Visible)
                {
                    if (FibreLengthCombo.Visible)
                    {
                        _device.Command("WritekOkA", new object[] { sensorranges[RangeCombo.SelectedIndex].K * sensorfibrelengths[FibreLengthCombo.SelectedIndex].kOMultiplier, sensorranges[RangeCombo.SelectedIndex].K });
                    }
                    else
                    {
                        _device.Command("WritekOkA", new object[] { sensorranges[RangeCombo.SelectedIndex].K, sensorranges[RangeCombo.SelectedIndex].K });
                    }
                }
            }
            else if (WriteIndex == 4)
            {
                WriteIndex++;
                if (RangeCombo.Visible)
                {
                    if (sensorranges[RangeCombo.SelectedIndex].Threshold != null)
                        _device.Command("WriteFilterThreshold", new object[] { sensorranges[RangeCombo.SelectedIndex].Threshold });
                }
            }
            else if (WriteIndex == 5)
            {
                WriteIndex++;
                if (FibreLengthCombo.Visible)
                {
                        _device.Command("WriteFibreLength", new object[] { (ushort)FibreLengthCombo.SelectedIndex });
                }
            }
            else
            {
                timer1.Enabled = false;
                this.Invoke(_changepage, new object[] { PageListItem.P_FinishPrevious });
                return;
            }
            timer1.Enabled = true;
            ApplyButton.Enabled = false;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            if ((bool)_device.Command("WriteError", new object[0]))
            {
                timer1.Enabled = false;
                ApplyButton.Enabled = true;
                MessageBox.Show("Error writing parameters", "Serial No. and FOV", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else if ((bool)_device.Command("WritePending", new object[0]) == false)
            {
                WriteToSensor();
            }
        }

        private void EnterExitKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                e.Handled = true;
                ApplyButton_Click(sender, null);
            }
            else if (e.KeyChar == (char)Keys.Escape)
            {
                e.Handled = true;
                ExitButton_Click(sender, null);
            }
        }

        private void SensorTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateRanges();
        }

        private void RangeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateFOVs();
        }
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SensorFOVLabel = new System.Windows.Forms.Label();
            this.FOVCombo = new System.Windows.Forms.ComboBox();
            this.ApplyButton = new PelbeDex.BitmapButton();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.SerialNoText = new System.Windows.Forms.TextBox();
            this.SerialNoLabel = new System.Windows.Forms.Label();
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.PageLogo = new System.Windows.Forms.PictureBox();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.SerialNoWindow = new PelbeDex.BorderWindow();
            this.PageLabel2 = new System.Windows.Forms.Label();
            this.SensorTypeLabel = new System.Windows.Forms.Label();
            this.SensorTypeCombo = new System.Windows.Forms.ComboBox();
            this.FibreLengthLabel = new System.Windows.Forms.Label();
            this.FibreLengthCombo = new System.Windows.Forms.ComboBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.RangeCombo = new System.Windows.Forms.ComboBox();
            this.RangeLabel = new System.Windows.Forms.Label();
            this.PCBSerialNoLabel = new System.Windows.Forms.Label();
            this.RevisionLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // SensorFOVLabel
            // 
            this.SensorFOVLabel.AutoSize = true;
            this.SensorFOVLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SensorFOVLabel.ForeColor = System.Drawing.Color.White;
            this.SensorFOVLabel.Location = new System.Drawing.Point(240, 227);
            this.SensorFOVLabel.Name = "SensorFOVLabel";
            this.SensorFOVLabel.Size = new System.Drawing.Size(90, 37);
            this.SensorFOVLabel.TabIndex = 52;
            this.SensorFOVLabel.Text = "FOV:";
            // 
            // FOVCombo
            // 
            this.FOVCombo.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FOVCombo.FormattingEnabled = true;
            this.FOVCombo.Location = new System.Drawing.Point(420, 224);
            this.FOVCombo.Name = "FOVCombo";
            this.FOVCombo.Size = new System.Drawing.Size(156, 45);
            this.FOVCombo.TabIndex = 2;
            this.FOVCombo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EnterExitKeyPress);
            // 
            // ApplyButton
            // 
            this.ApplyButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b_apply_g;
            this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
            this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
            this.ApplyButton.Location = new System.Drawing.Point(553, 397);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(76, 76);
            this.ApplyButton.TabIndex = 6;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Image_ButtonDisabled = null;
            this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
            this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
            this.ExitButton.Location = new System.Drawing.Point(463, 397);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(76, 76);
            this.ExitButton.TabIndex = 5;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // SerialNoText
            // 
            this.SerialNoText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SerialNoText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SerialNoText.Location = new System.Drawing.Point(420, 336);
            this.SerialNoText.Name = "SerialNoText";
            this.SerialNoText.Size = new System.Drawing.Size(150, 37);
            this.SerialNoText.TabIndex = 4;
            this.SerialNoText.Text = "000000";
            this.SerialNoText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.SerialNoText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EnterExitKeyPress);
            // 
            // SerialNoLabel
            // 
            this.SerialNoLabel.AutoSize = true;
            this.SerialNoLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SerialNoLabel.ForeColor = System.Drawing.Color.White;
            this.SerialNoLabel.Location = new System.Drawing.Point(85, 336);
            this.SerialNoLabel.Name = "SerialNoLabel";
            this.SerialNoLabel.Size = new System.Drawing.Size(245, 37);
            this.SerialNoLabel.TabIndex = 46;
            this.SerialNoLabel.Text = "Serial Number:";
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(138, 24);
            this.PageLabel1.TabIndex = 45;
            this.PageLabel1.Text = "Serial number";
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_list;
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 44;
            this.PageLogo.TabStop = false;
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 43;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // SerialNoWindow
            // 
            this.SerialNoWindow.BackColor = System.Drawing.Color.Transparent;
            this.SerialNoWindow.BottomLeft = false;
            this.SerialNoWindow.BottomRight = true;
            this.SerialNoWindow.ForeColor = System.Drawing.Color.White;
            this.SerialNoWindow.Location = new System.Drawing.Point(420, 326);
            this.SerialNoWindow.Name = "SerialNoWindow";
            this.SerialNoWindow.Radius = ((uint)(10u));
            this.SerialNoWindow.Size = new System.Drawing.Size(156, 50);
            this.SerialNoWindow.TabIndex = 50;
            this.SerialNoWindow.TopLeft = true;
            this.SerialNoWindow.TopRight = false;
            // 
            // PageLabel2
            // 
            this.PageLabel2.AutoSize = true;
            this.PageLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel2.ForeColor = System.Drawing.Color.White;
            this.PageLabel2.Location = new System.Drawing.Point(110, 34);
            this.PageLabel2.Name = "PageLabel2";
            this.PageLabel2.Size = new System.Drawing.Size(92, 24);
            this.PageLabel2.TabIndex = 53;
            this.PageLabel2.Text = "and FOV";
            // 
            // SensorTypeLabel
            // 
            this.SensorTypeLabel.AutoSize = true;
            this.SensorTypeLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SensorTypeLabel.ForeColor = System.Drawing.Color.White;
            this.SensorTypeLabel.Location = new System.Drawing.Point(114, 110);
            this.SensorTypeLabel.Name = "SensorTypeLabel";
            this.SensorTypeLabel.Size = new System.Drawing.Size(216, 37);
            this.SensorTypeLabel.TabIndex = 54;
            this.SensorTypeLabel.Text = "Sensor Type:";
            // 
            // SensorTypeCombo
            // 
            this.SensorTypeCombo.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SensorTypeCombo.FormattingEnabled = true;
            this.SensorTypeCombo.Location = new System.Drawing.Point(336, 107);
            this.SensorTypeCombo.Name = "SensorTypeCombo";
            this.SensorTypeCombo.Size = new System.Drawing.Size(240, 45);
            this.SensorTypeCombo.TabIndex = 0;
            this.SensorTypeCombo.SelectedIndexChanged += new System.EventHandler(this.SensorTypeCombo_SelectedIndexChanged);
            this.SensorTypeCombo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EnterExitKeyPress);
            // 
            // FibreLengthLabel
            // 
            this.FibreLengthLabel.AutoSize = true;
            this.FibreLengthLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FibreLengthLabel.ForeColor = System.Drawing.Color.White;
            this.FibreLengthLabel.Location = new System.Drawing.Point(108, 278);
            this.FibreLengthLabel.Name = "FibreLengthLabel";
            this.FibreLengthLabel.Size = new System.Drawing.Size(222, 37);
            this.FibreLengthLabel.TabIndex = 56;
            this.FibreLengthLabel.Text = "Fibre Length:";
            // 
            // FibreLengthCombo
            // 
            this.FibreLengthCombo.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FibreLengthCombo.FormattingEnabled = true;
            this.FibreLengthCombo.Location = new System.Drawing.Point(420, 275);
            this.FibreLengthCombo.Name = "FibreLengthCombo";
            this.FibreLengthCombo.Size = new System.Drawing.Size(156, 45);
            this.FibreLengthCombo.TabIndex = 3;
            this.FibreLengthCombo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EnterExitKeyPress);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // RangeCombo
            // 
            this.RangeCombo.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RangeCombo.FormattingEnabled = true;
            this.RangeCombo.Location = new System.Drawing.Point(420, 173);
            this.RangeCombo.Name = "RangeCombo";
            this.RangeCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.RangeCombo.Size = new System.Drawing.Size(156, 45);
            this.RangeCombo.TabIndex = 1;
            this.RangeCombo.SelectedIndexChanged += new System.EventHandler(this.RangeCombo_SelectedIndexChanged);
            // 
            // RangeLabel
            // 
            this.RangeLabel.AutoSize = true;
            this.RangeLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RangeLabel.ForeColor = System.Drawing.Color.White;
            this.RangeLabel.Location = new System.Drawing.Point(207, 176);
            this.RangeLabel.Name = "RangeLabel";
            this.RangeLabel.Size = new System.Drawing.Size(123, 37);
            this.RangeLabel.TabIndex = 58;
            this.RangeLabel.Text = "Range:";
            // 
            // PCBSerialNoLabel
            // 
            this.PCBSerialNoLabel.AutoSize = true;
            this.PCBSerialNoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PCBSerialNoLabel.ForeColor = System.Drawing.Color.White;
            this.PCBSerialNoLabel.Location = new System.Drawing.Point(6, 433);
            this.PCBSerialNoLabel.Name = "PCBSerialNoLabel";
            this.PCBSerialNoLabel.Size = new System.Drawing.Size(14, 20);
            this.PCBSerialNoLabel.TabIndex = 59;
            this.PCBSerialNoLabel.Text = "-";
            // 
            // RevisionLabel
            // 
            this.RevisionLabel.AutoSize = true;
            this.RevisionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RevisionLabel.ForeColor = System.Drawing.Color.White;
            this.RevisionLabel.Location = new System.Drawing.Point(6, 453);
            this.RevisionLabel.Name = "RevisionLabel";
            this.RevisionLabel.Size = new System.Drawing.Size(14, 20);
            this.RevisionLabel.TabIndex = 60;
            this.RevisionLabel.Text = "-";
            // 
            // Panel_SerialNo_FOV
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.RevisionLabel);
            this.Controls.Add(this.PCBSerialNoLabel);
            this.Controls.Add(this.RangeCombo);
            this.Controls.Add(this.RangeLabel);
            this.Controls.Add(this.FibreLengthCombo);
            this.Controls.Add(this.FibreLengthLabel);
            this.Controls.Add(this.SensorTypeCombo);
            this.Controls.Add(this.SensorTypeLabel);
            this.Controls.Add(this.PageLabel2);
            this.Controls.Add(this.SensorFOVLabel);
            this.Controls.Add(this.FOVCombo);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.SerialNoText);
            this.Controls.Add(this.SerialNoLabel);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.PageLogo);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.SerialNoWindow);
            this.Name = "Panel_SerialNo_FOV";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label SensorFOVLabel;
        private System.Windows.Forms.ComboBox FOVCombo;
        private BitmapButton ApplyButton;
        private BitmapButton ExitButton;
        private System.Windows.Forms.TextBox SerialNoText;
        private System.Windows.Forms.Label SerialNoLabel;
        private System.Windows.Forms.Label PageLabel1;
        private System.Windows.Forms.PictureBox PageLogo;
        private System.Windows.Forms.Label DateTimeLabel;
        private System.Windows.Forms.Label PageLabel2;
        private System.Windows.Forms.Label SensorTypeLabel;
        private System.Windows.Forms.ComboBox SensorTypeCombo;
        private BorderWindow SerialNoWindow;
        private System.Windows.Forms.Label FibreLengthLabel;
        private System.Windows.Forms.ComboBox FibreLengthCombo;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ComboBox RangeCombo;
        private System.Windows.Forms.Label RangeLabel;
        private System.Windows.Forms.Label PCBSerialNoLabel;
        private System.Windows.Forms.Label RevisionLabel;
        private int WriteIndex;
    }
}
