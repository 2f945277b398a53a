/*
 * Runs the main window of a sensor tool. A background thread drives the request queues of the
 * connected ports, while a one-second UI timer rewrites the device list with current temperatures
 * and refreshes the topmost page. Sensors arrive through SensorList.ShowForm, which is given
 * AddSensor together with the port array. Pages open through ChangePage and stack over the form in
 * _pages, and negative page values pop them. Closing stops the thread before disconnecting the
 * ports.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using RalsaRo;

namespace PelbeDex
{
    /// <summary>
    /// The main window: adds sensors on a port through SensorList, lists the connected devices
    /// with their temperature (it stands in for the home page) and shows the pages over itself.
    /// </summary>
    public class MainForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox LogoBox;
        private System.Windows.Forms.Label PortLabel;
        private System.Windows.Forms.ComboBox PortCombo;
        private BitmapButton AddButton;
        private System.Windows.Forms.Label AddLabel;
        private System.Windows.Forms.ListBox DeviceList;
        private BitmapButton SettingsButton;
        private System.Windows.Forms.Label SettingsLabel;
        private BitmapButton DACButton;
        private System.Windows.Forms.Label DACLabel;
        private BitmapButton SerialNoButton;
        private System.Windows.Forms.Label SerialNoLabel;
        private System.Windows.Forms.Timer UpdateTimer;

        private Units _units;
        private SensorList _sensor_list;
        /// <summary>
        /// Replaced as a whole array, by AddSensor or by ShowForm through its ref argument. The
        /// process thread reads it through a local copy.
        /// </summary>
        private ConnectedPort[] _ports;
        /// <summary>
        /// Index i of _devices, _temperatures and DeviceList.Items describes the same sensor.
        /// AddSensor appends to both lists together.
        /// </summary>
        private List<ConnectedDevice> _devices;
        private List<FloatLogParameter> _temperatures;
        /// <summary>
        /// A stack of open pages. The last one is on top and is the only one the timer refreshes.
        /// </summary>
        private List<MiddleClass> _pages;
        /// <summary>
        /// Null until the first data logging request, then holds the latest logger, whether it is
        /// running or finished.
        /// </summary>
        private DataLogging _logging;
        private Thread _process_thread;
        /// <summary>
        /// Volatile, so the process thread sees the flag that OnFormClosing sets on the UI thread.
        /// </summary>
        private volatile bool _closing;

        public MainForm(Units units)
        {
            InitializeComponent();

            _units = units;
            _sensor_list = new SensorList();
            _devices = new List<ConnectedDevice>();
            _temperatures = new List<FloatLogParameter>();
            _pages = new List<MiddleClass>();

            Text = OEM_Info.OEM.ProgramName;
            LogoBox.Image = OEM_Info.OEM.Logo;
            // Ports plugged in later are not listed, but the combo box text is editable, and
            // AddButton_Click reads that text.
            PortCombo.Items.AddRange(SerialPort.GetPortNames());
            if (PortCombo.Items.Count > 0)
                PortCombo.SelectedIndex = 0;

            // Runs each port's request queue every 10 ms while the program runs.
            _process_thread = new Thread(ProcessPorts);
            _process_thread.IsBackground = true;
            _process_thread.Start();
        }

        #region Ports and devices

        public void AddSensor(ConnectedDevice device, ConnectedPort[] updated_port_list)
        {
            _ports = updated_port_list;
            _devices.Add(device);
            _temperatures.Add(new FloatLogParameter("Temperature", "{0:F1}", device.device, "Temperature", -40.0f, 2000.0f, false, _units, false));
            UpdateDeviceList();
            // UpdateDeviceList puts back the old selection, so the new row is selected here
            // afterwards and the page buttons act on it at once.
            DeviceList.SelectedIndex = _devices.Count - 1;
        }

        private void ProcessPorts()
        {
            while (!_closing)
            {
                // The field is read once per pass, so an array swapped in by AddSensor does not
                // change the set of ports being walked.
                ConnectedPort[] ports = _ports;
                if (ports != null)
                {
                    foreach (ConnectedPort port in ports)
                    {
                        if (port.connected)
                            port.request_list.Process();
                    }
                }
                // The closing flag is checked once per pass. Join in OnFormClosing therefore waits
                // for at most one sleep plus the Process calls in progress.
                Thread.Sleep(10);
            }
        }

        private void UpdateDeviceList()
        {
            // The selection is saved and set back, because rows are overwritten in place and a
            // replaced item can lose it. For example, name "S1" at address 3 with value "25.4"
            // gives "S1 (3):  25.4" followed by the units string. A row beyond the list is
            // appended.
            int selected = DeviceList.SelectedIndex;
            for (int i = 0; i < _devices.Count; i++)
            {
                String text = _devices[i].name + " (" + _devices[i].address + "):  " + _temperatures[i].GetValueString() + _temperatures[i].GetUnitsString();
                if (i < DeviceList.Items.Count)
                    DeviceList.Items[i] = text;
                else
                    DeviceList.Items.Add(text);
            }
            DeviceList.SelectedIndex = selected;
        }

        private ConnectedDevice SelectedDevice()
        {
            if (DeviceList.SelectedIndex < 0)
            {
                MessageBox.Show("Select a sensor", OEM_Info.OEM.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            return _devices[DeviceList.SelectedIndex];
        }

        #endregion

        #region Pages

        /// <summary>
        /// The ChangePageDelegate of every page. A negative value goes back that many pages (a
        /// finish variant stands 1000 below its plain move); a page the project holds no panel
        /// for is left alone.
        /// </summary>
        public void ChangePage(PageListItem newpage)
        {
            // Values at or below P_FinishPrevious are shifted up by 1000, so a finish variant acts
            // as its plain move. A result of -2 closes the top two pages, or all pages if fewer
            // are open.
            int move = (int)newpage;
            if (move <= (int)PageListItem.P_FinishPrevious)
                move += 1000;
            if (move < 0)
            {
                for (; move < 0 && _pages.Count > 0; move++)
                {
                    MiddleClass page = _pages[_pages.Count - 1];
                    _pages.RemoveAt(_pages.Count - 1);
                    Controls.Remove(page);
                    // Disposed later, as the page's own handler is still running.
                    BeginInvoke(new MethodInvoker(page.Dispose));
                }
                return;
            }

            // Every forward move needs a selected sensor. With none selected, an error box shows
            // and nothing opens.
            ConnectedDevice device = SelectedDevice();
            if (device == null)
                return;

            MiddleClass panel = null;
            switch (newpage)
            {
                case PageListItem.P_Settings:
                    panel = new Panel_Settings(device.device, ChangePage);
                    break;
                case PageListItem.P_4to20mA:
                    panel = new Panel_4to20mA(device.device, ChangePage, _units);
                    break;
                case PageListItem.P_DCC:
                    panel = new Panel_DCCParams(device.device, ChangePage);
                    break;
                case PageListItem.P_SerialNo_FOV:
                    panel = new Panel_SerialNo_FOV(device.device, ChangePage);
                    break;
                // Data logging opens no panel. It toggles logging for the selected sensor's
                // temperature and then leaves through the null panel check.
                case PageListItem.P_DataLogging:
                    DataLog(_temperatures[_devices.IndexOf(device)]);
                    break;
            }
            // Values with no case leave panel null and change nothing.
            if (panel == null)
                return;

            _pages.Add(panel);
            Controls.Add(panel);
            // UpdateData fills the new page at once, rather than waiting up to a second for the
            // timer.
            panel.BringToFront();
            panel.UpdateData();
        }

        /// <summary>
        /// Starts logging the temperature with the logger's own defaults, or finishes a log that
        /// is running.
        /// </summary>
        private void DataLog(FloatLogParameter temperature)
        {
            // A running log is finished whichever sensor is selected. A new logger for this
            // temperature is made only when none is running.
            if (_logging != null && _logging.IsLogging())
            {
                _logging.FinishLogging();
                MessageBox.Show("Data logging finished: " + _logging._FileName, OEM_Info.OEM.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            _logging = new DataLogging();
            _logging.AddParameter(temperature);
            // A return of 0 is taken as success, and any other value reports that the file cannot
            // be written.
            if (_logging.StartLogging() == 0)
                MessageBox.Show("Data logging to " + _logging._FileName, OEM_Info.OEM.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show("Cannot write " + _logging._FileName, OEM_Info.OEM.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region Event handlers

        private void AddButton_Click(object sender, EventArgs e)
        {
            // The combo box text is passed as both PortInfo arguments.
            _sensor_list.ShowForm(AddSensor, new PortInfo(PortCombo.Text, PortCombo.Text), ref _ports);
        }

        private void SettingsButton_Click(object sender, EventArgs e)
        {
            ChangePage(PageListItem.P_Settings);
        }

        private void DACButton_Click(object sender, EventArgs e)
        {
            ChangePage(PageListItem.P_DCC);
        }

        private void SerialNoButton_Click(object sender, EventArgs e)
        {
            ChangePage(PageListItem.P_SerialNo_FOV);
        }

        private void UpdateTimer_Tick(object sender, EventArgs e)
        {
            UpdateDeviceList();
            // Pages under the top one are not refreshed until they are uncovered and the next tick
            // comes.
            if (_pages.Count > 0)
                _pages[_pages.Count - 1].UpdateData();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The flag is set and the thread joined before any port is disconnected, so no request
            // queue is processed on a port while it closes.
            _closing = true;
            _process_thread.Join();
            if (_ports != null)
            {
                foreach (ConnectedPort port in _ports)
                    port.Disconnect();
            }
            base.OnFormClosing(e);
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.LogoBox = new System.Windows.Forms.PictureBox();
            this.PortLabel = new System.Windows.Forms.Label();
            this.PortCombo = new System.Windows.Forms.ComboBox();
            this.AddButton = new PelbeDex.BitmapButton();
            this.AddLabel = new System.Windows.Forms.Label();
            this.DeviceList = new System.Windows.Forms.ListBox();
            this.SettingsButton = new PelbeDex.BitmapButton();
            this.SettingsLabel = new System.Windows.Forms.Label();
            this.DACButton = new PelbeDex.BitmapButton();
            this.DACLabel = new System.Windows.Forms.Label();
            this.SerialNoButton = new PelbeDex.BitmapButton();
            this.SerialNoLabel = new System.Windows.Forms.Label();
            this.UpdateTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.LogoBox)).BeginInit();
            this.SuspendLayout();
            // 
            // LogoBox
            // 
            this.LogoBox.Location = new System.Drawing.Point(10, 10);
            this.LogoBox.Name = "LogoBox";
            this.LogoBox.Size = new System.Drawing.Size(170, 76);
            this.LogoBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.LogoBox.TabIndex = 10;
            this.LogoBox.TabStop = false;
            // 
            // PortLabel
            // 
            this.PortLabel.AutoSize = true;
            this.PortLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PortLabel.ForeColor = System.Drawing.Color.White;
            this.PortLabel.Location = new System.Drawing.Point(200, 34);
            this.PortLabel.Name = "PortLabel";
            this.PortLabel.Size = new System.Drawing.Size(52, 24);
            this.PortLabel.TabIndex = 11;
            this.PortLabel.Text = "Port:";
            // 
            // PortCombo
            // 
            this.PortCombo.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PortCombo.FormattingEnabled = true;
            this.PortCombo.Location = new System.Drawing.Point(270, 31);
            this.PortCombo.Name = "PortCombo";
            this.PortCombo.Size = new System.Drawing.Size(270, 32);
            this.PortCombo.TabIndex = 0;
            // 
            // AddButton
            // 
            this.AddButton.Image_ButtonDisabled = null;
            this.AddButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_search;
            this.AddButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_search;
            this.AddButton.Location = new System.Drawing.Point(552, 10);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(76, 76);
            this.AddButton.TabIndex = 1;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // AddLabel
            // 
            this.AddLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AddLabel.ForeColor = System.Drawing.Color.White;
            this.AddLabel.Location = new System.Drawing.Point(530, 88);
            this.AddLabel.Name = "AddLabel";
            this.AddLabel.Size = new System.Drawing.Size(120, 20);
            this.AddLabel.TabIndex = 15;
            this.AddLabel.Text = "Add sensor";
            this.AddLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // DeviceList
            // 
            this.DeviceList.BackColor = System.Drawing.Color.Black;
            this.DeviceList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DeviceList.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DeviceList.ForeColor = System.Drawing.Color.White;
            this.DeviceList.Location = new System.Drawing.Point(12, 116);
            this.DeviceList.Name = "DeviceList";
            this.DeviceList.Size = new System.Drawing.Size(616, 264);
            this.DeviceList.TabIndex = 2;
            // 
            // SettingsButton
            // 
            this.SettingsButton.Image_ButtonDisabled = null;
            this.SettingsButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_settings;
            this.SettingsButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_settings;
            this.SettingsButton.Location = new System.Drawing.Point(12, 394);
            this.SettingsButton.Name = "SettingsButton";
            this.SettingsButton.Size = new System.Drawing.Size(76, 76);
            this.SettingsButton.TabIndex = 3;
            this.SettingsButton.Click += new System.EventHandler(this.SettingsButton_Click);
            // 
            // SettingsLabel
            // 
            this.SettingsLabel.AutoSize = true;
            this.SettingsLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SettingsLabel.ForeColor = System.Drawing.Color.White;
            this.SettingsLabel.Location = new System.Drawing.Point(92, 420);
            this.SettingsLabel.Name = "SettingsLabel";
            this.SettingsLabel.Size = new System.Drawing.Size(86, 24);
            this.SettingsLabel.TabIndex = 12;
            this.SettingsLabel.Text = "Settings";
            // 
            // DACButton
            // 
            this.DACButton.Image_ButtonDisabled = null;
            this.DACButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_ma_p;
            this.DACButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_ma;
            this.DACButton.Location = new System.Drawing.Point(200, 394);
            this.DACButton.Name = "DACButton";
            this.DACButton.Size = new System.Drawing.Size(76, 76);
            this.DACButton.TabIndex = 4;
            this.DACButton.Click += new System.EventHandler(this.DACButton_Click);
            // 
            // DACLabel
            // 
            this.DACLabel.AutoSize = true;
            this.DACLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DACLabel.ForeColor = System.Drawing.Color.White;
            this.DACLabel.Location = new System.Drawing.Point(280, 420);
            this.DACLabel.Name = "DACLabel";
            this.DACLabel.Size = new System.Drawing.Size(53, 24);
            this.DACLabel.TabIndex = 13;
            this.DACLabel.Text = "DAC";
            // 
            // SerialNoButton
            // 
            this.SerialNoButton.Image_ButtonDisabled = null;
            this.SerialNoButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_list;
            this.SerialNoButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_list;
            this.SerialNoButton.Location = new System.Drawing.Point(350, 394);
            this.SerialNoButton.Name = "SerialNoButton";
            this.SerialNoButton.Size = new System.Drawing.Size(76, 76);
            this.SerialNoButton.TabIndex = 5;
            this.SerialNoButton.Click += new System.EventHandler(this.SerialNoButton_Click);
            // 
            // SerialNoLabel
            // 
            this.SerialNoLabel.AutoSize = true;
            this.SerialNoLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SerialNoLabel.ForeColor = System.Drawing.Color.White;
            this.SerialNoLabel.Location = new System.Drawing.Point(430, 420);
            this.SerialNoLabel.Name = "SerialNoLabel";
            this.SerialNoLabel.Size = new System.Drawing.Size(150, 24);
            this.SerialNoLabel.TabIndex = 14;
            this.SerialNoLabel.Text = "Serial No./FOV";
            // 
            // UpdateTimer
            // 
            this.UpdateTimer.Enabled = true;
            this.UpdateTimer.Interval = 1000;
            this.UpdateTimer.Tick += new System.EventHandler(this.UpdateTimer_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Controls.Add(this.SerialNoLabel);
            this.Controls.Add(this.SerialNoButton);
            this.Controls.Add(this.DACLabel);
            this.Controls.Add(this.DACButton);
            this.Controls.Add(this.SettingsLabel);
            this.Controls.Add(this.SettingsButton);
            this.Controls.Add(this.DeviceList);
            this.Controls.Add(this.AddLabel);
            this.Controls.Add(this.AddButton);
            this.Controls.Add(this.PortCombo);
            this.Controls.Add(this.PortLabel);
            this.Controls.Add(this.LogoBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.LogoBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
